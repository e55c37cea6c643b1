/*
 * Flattens a farm-level charge payment and the pricing data of its charge into plain values for
 * transfer. It copies display names, type identifiers, cost, quantity, minimum, calculated cost
 * and area unit.
 */
using CropRecordsPCL.Models.Invoices.InvoiceCharges;

namespace CropRecordsPCL.ServerConnection;

public class InvoiceFarmChargePaymentDTO {
    /// <summary>
    /// The IDs, amount and date are always stored. The charge fields are copied only when charge is
    /// non-null.
    /// </summary>
    public InvoiceFarmChargePaymentDTO(Guid? invoiceFarmId, 
        Guid invoiceChargePaymentId, 
        Guid invoiceChargeId, 
        double amount, 
        long paymentDateTicks, 
        IInvoiceCharge charge) {
        this.InvoiceFarmID = invoiceFarmId;
        this.InvoiceChargePaymentID = invoiceChargePaymentId;
        this.InvoiceChargeID = invoiceChargeId;
        this.Amount = amount;
        this.PaymentDateTicks = paymentDateTicks;
        // With a null charge, the string properties stay null because their initializers assign
        // null!, and the numbers stay 0.
        if (charge != null) {
            this.InvoicePriceListChargeTypeName = charge.InvoicePriceListChargeType.DisplayName;
            this.InvoicePriceListChargeTypeIdentifier = charge.InvoicePriceListChargeType.TypeName;
            this.InvoicePriceListChargeScheduleName = charge.InvoicePriceListChargeSchedule.DisplayName;
            this.InvoicePriceListChargeCostTypeName = charge.InvoicePriceListChargeCostType.DisplayName;
            this.InvoicePriceListChargeCostTypeIdentifier = charge.InvoicePriceListChargeCostType.TypeName;
            this.InvoiceChargeDescription = charge.Description;
            this.InvoiceChargeCost = charge.Cost;
            this.InvoiceChargeQuantity = charge.Quantity;
            this.MinimumCharge = charge.MinimumCharge;
            // The calculated cost and area unit are taken once, when the object is built. Later
            // changes to the charge do not reach this DTO.
            this.CalculatedCost = charge.CalculatedCost();
            this.InvoiceChargeAreaUnit = charge.ChargeableAcresUnit();
        }
    }

    public Guid? InvoiceFarmID { get; set; }
    public Guid InvoiceChargePaymentID { get; set; }
    public Guid InvoiceChargeID { get; set; }
    public double Amount { get; set; }
    public long PaymentDateTicks { get; set; }
    public string InvoicePriceListChargeTypeName { get; set; } = null!;
    public string InvoicePriceListChargeTypeIdentifier { get; set; } = null!;
    public string InvoicePriceListChargeScheduleName { get; set; } = null!;
    public string InvoicePriceListChargeCostTypeName { get; set; } = null!;
    public string InvoicePriceListChargeCostTypeIdentifier { get; set; } = null!;
    public string InvoiceChargeDescription { get; set; } = null!;
    public double InvoiceChargeCost { get; set; }
    public int InvoiceChargeQuantity { get; set; }
    public double MinimumCharge { get; set; }
    public double CalculatedCost { get; set; }  // the cost is determined using the data in the invoice farm's Charge
    /// <summary>
    /// The constructor never sets InvoiceChargeArea, so it stays 0 unless assigned.
    /// </summary>
    public double InvoiceChargeArea { get; set; }
    public string InvoiceChargeAreaUnit { get; set; } = null!;
    /// <summary>
    /// The constructor never sets Billable, so it stays false unless assigned.
    /// </summary>
    public bool Billable { get; set; }
}
