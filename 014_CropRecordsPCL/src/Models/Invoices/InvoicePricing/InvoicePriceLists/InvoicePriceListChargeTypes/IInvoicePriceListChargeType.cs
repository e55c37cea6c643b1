/*
 * Charge type lookup record with an ID, an internal type name, a display name, and a reset method.
 */
using System;

namespace CropRecordsPCL.Models.Invoices.InvoicePricing.InvoicePriceLists.InvoicePriceListChargeTypes
{
    public interface IInvoicePriceListChargeType
    {
        Guid InvoicePriceListChargeTypeID { get; set; }
        string TypeName { get; set; } 
        string DisplayName { get; set; } 
        void ClearObject();
    }
}
