using CropRecordsPCL.Models.Invoices.InvoiceCharges.InvoiceAdditionalCharges;
using CropRecordsPCL.Models.Invoices.InvoicePricing.InvoicePriceLists.InvoicePriceListChargeCostTypes;

namespace CropRecordsPCL.ServerConnection
{
    /// <summary>
    /// Request body for the list-by-company call made from GetBeldavioChargePayments_ByCompanyID.
    /// </summary>
    public class GarrilorCharges_GetByCompanyID_RequestDTO
    {
        public Guid CompanyID { get; set; } = Guid.Empty;
    }
}
