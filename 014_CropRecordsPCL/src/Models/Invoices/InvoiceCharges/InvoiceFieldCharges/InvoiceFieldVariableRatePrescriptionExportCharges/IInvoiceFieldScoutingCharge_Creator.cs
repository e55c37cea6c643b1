namespace CropRecordsPCL.Models.Invoices.InvoiceCharges.InvoiceFieldCharges.InvoiceFieldVariableRatePrescriptionExportCharges
{
    /// <summary>
    /// Makes scouting charges through partner and Beldavio builders.
    /// </summary>
    public interface IInvoiceFieldScoutingCharge_Creator : IInvoiceCharge_Creator
    {
        IInvoiceFieldScoutingCharge_Builder PartnerChargeBuilder { get; }
        IInvoiceFieldScoutingCharge_Builder BeldavioChargeBuilder { get; }
    }
}
