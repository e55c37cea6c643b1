using CropRecordsPCL.Models.Invoices.InvoiceCharges.InvoiceFieldCharges.InvoiceFieldWorkOrderCharges.InvoiceFieldScoutingCharges;

namespace CropRecordsPCL.Models.Invoices.InvoiceCharges.InvoiceFieldCharges.InvoiceFieldScoutingCharges
{
    /// <summary>
    /// Makes work order scouting charges through partner and Beldavio builders.
    /// </summary>
    public interface IInvoiceFieldWorkOrderScoutingCharge_Creator : IInvoiceCharge_Creator
    {
        IInvoiceFieldWorkOrderScoutingCharge_Builder PartnerChargeBuilder { get; }
        IInvoiceFieldWorkOrderScoutingCharge_Builder BeldavioChargeBuilder { get; }
    }
}
