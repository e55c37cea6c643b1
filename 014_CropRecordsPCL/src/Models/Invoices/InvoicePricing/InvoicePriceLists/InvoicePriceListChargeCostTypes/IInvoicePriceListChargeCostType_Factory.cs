/*
 * Turns one database row into a cost type object.
 */
using System.Data;

namespace CropRecordsPCL.Models.Invoices.InvoicePricing.InvoicePriceLists.InvoicePriceListChargeCostTypes
{
    public interface IInvoicePriceListChargeCostType_Factory
    {
        IInvoicePriceListChargeCostType LoadCostType(DataRow dr1);
    }

}
