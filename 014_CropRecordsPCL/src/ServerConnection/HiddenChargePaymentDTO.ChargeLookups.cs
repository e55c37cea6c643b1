/*
 * Helpers for ToDto that sort a charge payment into Field or Farm and pull farm and parent IDs
 * from its charge by testing which charge interfaces it implements. Each check runs farm before
 * field, so a charge that matches both is read as a farm charge. Unmatched charges yield
 * Guid.Empty.
 */
using CropRecordsPCL.Models.Invoices.InvoiceCharges;
using CropRecordsPCL.Models.Invoices.InvoiceCharges.InvoiceChargePayments;
using CropRecordsPCL.Models.Invoices.InvoiceCharges.InvoiceFarmCharges;
using CropRecordsPCL.Models.Invoices.InvoiceCharges.InvoiceFieldCharges;
using CropRecordsPCL.Models.Invoices.InvoiceCharges.InvoiceFieldCharges.InvoiceFieldChargePayments;

namespace CropRecordsPCL.ServerConnection;

public partial class HiddenChargePaymentDTO {
    /// <summary>
    /// Only field charge payments map to Field. Every other payment, including null, maps to Farm.
    /// </summary>
    private static ChargeType GetChargeType(IInvoiceChargePayment chargePayment) {
        if (chargePayment is IInvoiceFieldChargePayment)
            return ChargeType.Field;

        return ChargeType.Farm;
    }
        
    /// <summary>
    /// Both farm and field charges report their FarmID.
    /// </summary>
    private static Guid  GetFarmId(IInvoiceCharge charge) {
        var farmCharge = charge as IInvoiceFarmCharge;
        if (farmCharge != null)
            return  farmCharge.FarmID;

        var fieldCharge = charge as IInvoiceFieldChargeProperties;
        if (fieldCharge != null)
            return fieldCharge.FarmID;

        return Guid.Empty;
    }
        
    /// <summary>
    /// For a farm charge the parent is the farm itself, so ParentId equals FarmId. For a field
    /// charge it is the FieldID, and for any other charge it is Guid.Empty.
    /// </summary>
    private static Guid  GetParentId(IInvoiceCharge charge) {
        Guid parentId = Guid.Empty;
        var farmCharge = charge as IInvoiceFarmCharge;
        if (farmCharge != null)
            return farmCharge.FarmID;

        var fieldCharge = charge as IInvoiceFieldChargeProperties;
        if (fieldCharge != null)
            parentId = fieldCharge.FieldID;

        return parentId;
    }
}
