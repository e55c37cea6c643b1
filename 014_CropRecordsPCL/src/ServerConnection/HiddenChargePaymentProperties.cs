/*
 * Flat property bag for a charge payment. It names the charge's parent, a farm or a field, by
 * ChargeParentType and ParentId, and also holds the farm ID.
 */
namespace CropRecordsPCL.ServerConnection;

public class HiddenChargePaymentProperties {
    public Guid InvoiceChargePaymentId { get; set; }
    public double ChargeAcres { get; set; }
    public string ChargeAcresUnit { get; set; } = null!;
    public string ChargeDescription { get; set; } = null!;
    public string ChargeTypeDisplayName { get; set; } = null!;
    public long PaymentDateTicks { get; set; }
    public bool Billable { get; set; }
    public ChargeType ChargeParentType { get; set; }
    public Guid ParentId { get; set; }
    /// <summary>
    /// ParentName and FarmName have no default and are not filled by ToDto, so they stay null until
    /// assigned.
    /// </summary>
    public string ParentName { get; set; }
    public Guid FarmId { get; set; }
    public string FarmName { get; set; }
}
