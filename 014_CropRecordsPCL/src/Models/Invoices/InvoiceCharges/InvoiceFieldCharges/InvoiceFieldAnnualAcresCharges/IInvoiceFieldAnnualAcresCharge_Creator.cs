using CropRecordsPCL.Models.Invoices.InvoiceCharges;

namespace CropRecordsPCL.Models.Invoices.InvoiceCharges.InvoiceFieldCharges.InvoiceFieldAnnualAcresCharges
{
    /// <summary>
    /// Makes annual acres charges through two builders, one for partner prices and one for Beldavio
    /// prices.
    /// </summary>
    public interface IInvoiceFieldAnnualAcresCharge_Creator : IInvoiceCharge_Creator
    {
        IInvoiceFieldAnnualAcresCharge_Builder PartnerChargeBuilder { get; }
        IInvoiceFieldAnnualAcresCharge_Builder BeldavioChargeBuilder { get; }
    }
}
