using CropRecordsPCL.Models.Invoices.InvoiceCharges;

namespace CropRecordsPCL.Models.Invoices.InvoiceCharges.InvoiceFieldCharges.InvoiceFieldWorkOrderCharges.InvoiceFieldWorkOrderSoilTestCharge
{
    /// <summary>
    /// Makes soil test charges through partner and Beldavio builders.
    /// </summary>
    public interface IInvoiceFieldWorkOrderSoilTestCharge_Creator : IInvoiceCharge_Creator
    {
        IInvoiceFieldWorkOrderSoilTestCharge_Builder PartnerChargeBuilder { get; }
        IInvoiceFieldWorkOrderSoilTestCharge_Builder BeldavioChargeBuilder { get; }
    }
}
