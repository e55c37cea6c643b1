/*
 * Builds a flat HiddenChargePaymentDTO from a charge payment and its charge, using the helpers in
 * the other part of this partial class for the type and ID fields.
 */
using CropRecordsPCL.Models.Invoices.InvoiceCharges.InvoiceChargePayments;
using CropRecordsPCL.Models.Invoices.InvoiceCharges.InvoiceFarmCharges.InvoiceFarmAdditionalCharges;
using CropRecordsPCL.Models.Invoices.InvoiceCharges.InvoiceFieldCharges.InvoiceFieldChargePayments;

namespace CropRecordsPCL.ServerConnection;


public partial class HiddenChargePaymentDTO : HiddenChargePaymentProperties {
    /// <summary>
    /// Throws ArgumentNullException when the payment or its Charge is null. Farm additional charges
    /// get 0 acres and an empty unit instead of the charge's acreage. ParentName and FarmName are
    /// not set here and stay null. Example: a field charge on field F of farm A gives Field,
    /// ParentId F and FarmId A. A farm charge on farm A gives Farm, ParentId A and FarmId A.
    /// </summary>
    public static HiddenChargePaymentDTO ToDto(IInvoiceChargePayment chargePayment) {
        if (chargePayment == null) throw new ArgumentNullException(nameof(chargePayment));
        if (chargePayment.Charge == null) throw new ArgumentNullException("chargePayment.Charge");
        
        return new HiddenChargePaymentDTO {
            InvoiceChargePaymentId = chargePayment.InvoiceChargePaymentID,
            ChargeAcres = chargePayment.Charge is IInvoiceFarmAdditionalCharge ? 0 : chargePayment.Charge.ChargeableAcres(),
            ChargeAcresUnit = chargePayment.Charge is IInvoiceFarmAdditionalCharge ? string.Empty : chargePayment.Charge.AcresUnit,
            ChargeDescription = chargePayment.Charge.Description,
            ChargeTypeDisplayName = chargePayment.Charge.InvoicePriceListChargeType.DisplayName,
            PaymentDateTicks = chargePayment.PaymentDateTicks,
            Billable = chargePayment.Billable,
            ChargeParentType = GetChargeType(chargePayment),
            ParentId = GetParentId(chargePayment.Charge),
            FarmId = GetFarmId(chargePayment.Charge)
        };
    }
}
