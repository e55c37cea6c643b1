/*
 * Price list owned by one partner company, identified by CompanyID.
 */
using CropRecordsPCL.Models.Invoices.InvoicePricing.InvoicePriceLists.InvoicePriceListTiers;
using System;

namespace CropRecordsPCL.Models.Invoices.InvoicePricing.InvoicePriceLists
{
    public interface IInvoicePartnerPriceList : IInvoicePriceList
    {
        Guid CompanyID { get; set; }
    }
}
