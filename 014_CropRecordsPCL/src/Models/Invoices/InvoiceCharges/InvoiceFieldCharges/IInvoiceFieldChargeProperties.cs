/*
 * Field-level charge data added to the base charge: the farm field setting and field revision,
 * with field and farm IDs readable but not settable.
 */
using System;

namespace CropRecordsPCL.Models.Invoices.InvoiceCharges.InvoiceFieldCharges
{
    public interface IInvoiceFieldChargeProperties : IInvoiceCharge
    {
        Guid FarmFieldSettingID { get; set; }
        Guid FieldID { get; }
        Guid FarmID { get; }
        long FieldRevisionID { get; set; }
    }
}
