/*
 * Cost type that works out, for a given invoice charge, which acreage to use and what price
 * results.
 */
using CropRecordsPCL.Models.Invoices.InvoiceCharges;
using System;

namespace CropRecordsPCL.Models.Invoices.InvoicePricing.InvoicePriceLists.InvoicePriceListChargeCostTypes
{
    public interface IInvoicePriceListChargeCostType
    {
        Guid InvoicePriceListChargeCostTypeID { get; set; }
        string TypeName { get; set; } 
        string DisplayName { get; set; } 
        /// <summary>
        /// Receives the whole charge, so the choice can draw on any of its area fields.
        /// </summary>
        double AcresToUse(IInvoiceCharge charge);
        double CalculatePrice(IInvoiceCharge charge);
        void ClearObject();
    }
}
