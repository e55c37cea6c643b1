/*
 * One field's section of an invoice. Its AcresGPS is derived from the newest charge payment
 * whenever ChargePayments is assigned.
 */
namespace CropRecordsPCL.ServerConnection;

public class InvoiceFieldDTO {
    public Guid InvoiceFieldID { get; set; }
    public Guid InvoiceFarmID { get; set; }
    public Guid FieldID { get; set; }
    public string FieldName { get; set; }
    public double AcresGPS { get; set; }

    private List<InvoiceFieldChargePaymentDTO> _chargePayments = new List<InvoiceFieldChargePaymentDTO>();
    public List<InvoiceFieldChargePaymentDTO> ChargePayments {
        get { return _chargePayments;  }
        // The recompute runs only on assignment. Items added to or removed from the list afterward
        // leave AcresGPS unchanged, and a later direct AcresGPS assignment overrides the derived
        // value.
        set {
            _chargePayments = value;
            this.AcresGPS = GetAcresFromMostRecentCharge(_chargePayments);
        }
    }

    /// <summary>
    /// The newest payment is the one with the highest ChargeCreatedDateTicks, and the first listed
    /// wins ties. Example: ticks 100 with 5 acres and ticks 200 with 8 acres gives 8. An empty list
    /// gives 0. A null list throws from OrderByDescending.
    /// </summary>
    private double GetAcresFromMostRecentCharge(IEnumerable<InvoiceFieldChargePaymentDTO> chargePayments) {
        var chargePayment = chargePayments.OrderByDescending(p => p.ChargeCreatedDateTicks).FirstOrDefault();
        if (chargePayment == null) return 0;
        return chargePayment.InvoiceFieldDisplayAcres;
    }

    public IEnumerable<InvoiceFieldOwnerDTO> FieldOwners { get; set; } = new List<InvoiceFieldOwnerDTO>();
    public List<InvoiceChargeSoilTestPackageDTO> ChargeSoilTestPackages { get; set; } = new List<InvoiceChargeSoilTestPackageDTO>();
}
