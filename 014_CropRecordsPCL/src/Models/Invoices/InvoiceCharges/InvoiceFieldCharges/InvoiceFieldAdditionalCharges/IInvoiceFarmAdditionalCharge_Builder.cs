/*
 * Builder for manual farm-level charges. It inherits the shared builder members and makes one
 * charge from a description, cost, cost type, farm ID and creating contact ID.
 */
using CropRecordsPCL.Models.Invoices.InvoiceCharges;
using CropRecordsPCL.Models.Invoices.InvoiceCharges.InvoiceFarmCharges.InvoiceFarmAdditionalCharges;
using CropRecordsPCL.Models.Invoices.InvoicePricing.InvoicePriceLists.InvoicePriceListChargeCostTypes;
using System;

namespace CropRecordsPCL.Models.Invoices.InvoiceCharges.InvoiceFieldCharges.InvoiceFieldAdditionalCharges
{
    public interface IInvoiceFarmAdditionalCharge_Builder : IInvoiceCharge_Builder
    {
        /// <summary>
        /// Returns one charge rather than a list like the event-driven builders; the field variant
        /// takes a field ID as well.
        /// </summary>
        public IInvoiceFarmAdditionalCharge BuildCharge(string description, 
                                                        double cost, 
                                                        IInvoicePriceListChargeCostType costType, 
                                                        Guid farmID,
                                                        Guid createdByContactID);
    }
}
