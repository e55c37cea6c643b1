namespace CropRecordsPCL.Models.Invoices.InvoiceCharges.InvoiceFieldCharges.InvoiceFieldVariableRatePrescriptionExportCharges
{
    /// <summary>
    /// Makes prescription export charges through partner and Beldavio builders.
    /// </summary>
    public interface IInvoiceFieldVariableRatePrescriptionExportCharge_Creator : IInvoiceCharge_Creator
    {
        IInvoiceFieldVariableRatePrescriptionExportCharge_Builder PartnerChargeBuilder { get; }
        IInvoiceFieldVariableRatePrescriptionExportCharge_Builder BeldavioChargeBuilder { get; }
    }
}
