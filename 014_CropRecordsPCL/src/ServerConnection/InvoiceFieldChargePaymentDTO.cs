/*
 * Flattens a field-level charge payment and its charge's pricing data into plain values for
 * transfer. InvoiceFieldDTO reads InvoiceFieldDisplayAcres and ChargeCreatedDateTicks from
 * instances of this class to derive its field acreage.
 */
using CropRecordsPCL.Models.Invoices.InvoiceCharges;

namespace CropRecordsPCL.ServerConnection;

public class InvoiceFieldChargePaymentDTO {
    /// <summary>
    /// The IDs, amount, date and field ID are always stored. Every charge-derived value is computed
    /// once, at construction.
    /// </summary>
    public InvoiceFieldChargePaymentDTO(Guid invoiceChargePaymentId, 
        Guid invoiceChargeId, 
        double amount, 
        long paymentDateTicks, 
        IInvoiceCharge charge, 
        Guid? invoiceFieldID) {
        this.InvoiceChargePaymentID = invoiceChargePaymentId;
        this.InvoiceChargeID = invoiceChargeId;
        this.Amount = amount;
        this.PaymentDateTicks = paymentDateTicks;
        this.InvoiceFieldID = invoiceFieldID;
        // With a null charge, the string properties stay null because of their null! initializers,
        // and the numbers and flags stay at default.
        if(charge != null)
        {
            this.InvoicePriceListChargeTypeName = charge.InvoicePriceListChargeType.DisplayName;
            this.InvoicePriceListChargeTypeIdentifier = charge.InvoicePriceListChargeType.TypeName;
            this.InvoicePriceListChargeScheduleName = charge.InvoicePriceListChargeSchedule.DisplayName;
            this.InvoicePriceListChargeCostTypeName = charge.InvoicePriceListChargeCostType.DisplayName;
            this.InvoicePriceListChargeCostTypeIdentifier = charge.InvoicePriceListChargeCostType.TypeName;
            this.InvoiceChargeAcres = charge.ChargeableAcres();
            this.InvoiceChargeAcresUnit = charge.ChargeableAcresUnit();
            // The display acres can differ from the chargeable acres on the line above.
            // InvoiceFieldDTO takes its AcresGPS from this display value, not from the chargeable
            // one.
            this.InvoiceFieldDisplayAcres = charge.DisplayFieldAcres();
            this.InvoiceFieldDisplayAcresUnit = charge.DisplayFieldAcresUnit;
            // This is true only when the charge's AreaOverride has a value. The override's value
            // itself is not copied.
            this.InvoiceChargeAreaHasBeenOverridden = charge.AreaOverride.HasValue;
            this.InvoiceChargeDescription = charge.Description;
            // Cost is taken from CostToUse, whereas the farm payment DTO copies charge.Cost.
            this.InvoiceChargeCost = charge.CostToUse;
            this.InvoiceChargeQuantity = charge.Quantity;
            this.MinimumCharge = charge.MinimumCharge;
            this.CalculatedCost = charge.CalculatedCost();
            this.IsFirstTimeCharge = charge.IsFirstTimeCharge;
        }
    }

    public Guid InvoiceChargePaymentID { get; set; }
    public Guid InvoiceChargeID { get; set; }
    public string InvoicePriceListChargeTypeName { get; set; } = null!;
    public string InvoicePriceListChargeTypeIdentifier { get; set; } = null!;
    public string InvoicePriceListChargeScheduleName { get; set; } = null!;
    public string InvoicePriceListChargeCostTypeName { get; set; } = null!;
    public string InvoicePriceListChargeCostTypeIdentifier { get; set; } = null!;
    public double InvoiceChargeAcres { get; set; }
    public string InvoiceChargeAcresUnit { get; set; } = null!;
    public bool InvoiceChargeAreaHasBeenOverridden { get; set; }
    public double InvoiceFieldDisplayAcres { get; set; }
    public string InvoiceFieldDisplayAcresUnit { get; set; } = null!;
    public string InvoiceChargeDescription { get; set; } = null!;
    public double InvoiceChargeCost { get; set; }
    public int InvoiceChargeQuantity { get; set; }
    public double Amount { get; set; }
    public bool IsFirstTimeCharge { get; set; }
    public double MinimumCharge { get; set; }
    public double CalculatedCost { get; set; }
    public long PaymentDateTicks { get; set; }
    public Guid? InvoiceFieldID { get; set; }
    /// <summary>
    /// The constructor never sets this. InvoiceFieldDTO sorts on it to find the most recent
    /// payment, so it must be assigned before ChargePayments is set.
    /// </summary>
    public long ChargeCreatedDateTicks { get; set; }
    /// <summary>
    /// The constructor never sets this, so it stays false until assigned.
    /// </summary>
    public bool Billable { get; set; }
    public Guid? AdditionalFarmServiceId { get; set; }
}
