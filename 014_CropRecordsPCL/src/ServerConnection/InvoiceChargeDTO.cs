namespace CropRecordsPCL.ServerConnection;

/// <summary>
/// Server shape of a single invoice charge, with the price list ids stored next to their display
/// names.
/// </summary>
public class InvoiceChargeDTO {
    public Guid InvoiceChargeID { get; set; }
    public Guid FarmCompanyID { get; set; }
    public Guid PartnerCompanyID { get; set; }
    public Guid InvoicePriceListChargeID { get; set; }

    /// <summary>
    /// Represents a collection of across_charge_type table structured items
    /// * ensures data integrity
    /// * discrete input choices; e.g. tissue, soil, sunlight, etc.
    /// </summary>
    public Guid InvoicePriceListChargeTypeID { get; set; }
    /// <summary>
    /// InvoicePricingChargeType is essentially a compositeKey of InvoicePriceListCharge table so
    /// * the following is denormalized
    /// </summary>
    public string InvoicePriceListChargeType { get; set; } = null!;
    /// <summary>
    /// Each price list id here has a matching name string, and the two are kept together as
    /// denormalized data.
    /// </summary>
    public Guid InvoicePriceListChargeScheduleID { get; set; }
    public string InvoicePriceListChargeSchedule { get; set; } = null!;
    public Guid InvoicePriceListChargeCostTypeID { get; set; }
    public string InvoicePriceListChargeCostType { get; set; } = null!;
    public double AcresGPS { get; set; }
    public string Description { get; set; } = null!;
    public double Cost { get; set; }
    public int Quantity { get; set; }
    public double ChargeCost { get; set; }
    /// <summary>
    /// ChargeCost and ChargeTotal are passed through as given, and nothing in this class derives
    /// them from Cost and Quantity.
    /// </summary>
    public double ChargeTotal { get; set; }
}
