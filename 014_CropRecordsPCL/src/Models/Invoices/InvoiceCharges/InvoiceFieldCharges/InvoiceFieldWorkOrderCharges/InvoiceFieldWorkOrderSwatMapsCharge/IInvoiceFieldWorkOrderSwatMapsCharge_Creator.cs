using CropRecordsPCL.Models.Invoices.InvoiceCharges;

namespace CropRecordsPCL.Models.Invoices.InvoiceCharges.InvoiceFieldCharges.InvoiceFieldWorkOrderCharges.InvoiceFieldWorkOrderSwatMapsCharge
{
    /// <summary>
    /// Makes Swat Maps charges through partner and Beldavio builders.
    /// </summary>
    public interface IInvoiceFieldWorkOrderSwatMapsCharge_Creator : IInvoiceCharge_Creator
    {
        IInvoiceFieldWorkOrderSwatMapsCharge_Builder PartnerChargeBuilder { get; }
        IInvoiceFieldWorkOrderSwatMapsCharge_Builder BeldavioChargeBuilder { get; }
}
}
