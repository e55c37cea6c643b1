/*
 * Builder for manual field-level charges, the field counterpart of the farm additional charge
 * builder, returning one charge per call.
 */
using CropRecordsPCL.Models.Invoices.InvoiceCharges;
using CropRecordsPCL.Models.Invoices.InvoicePricing.InvoicePriceLists.InvoicePriceListChargeCostTypes;
using CropRecordsPCL.Models.Invoices.InvoicePricing.InvoicePriceLists.InvoicePriceListCharges;
using System;

namespace CropRecordsPCL.Models.Invoices.InvoiceCharges.InvoiceFieldCharges.InvoiceFieldAdditionalCharges
{
    public interface IInvoiceFieldAdditionalCharge_Builder : IInvoiceCharge_Builder
    {
        /// <summary>
        /// Takes the farm ID explicitly alongside the field ID, since field charge properties
        /// expose FarmID without a setter. The cost type arrives as an object, not the string used
        /// in the request.
        /// </summary>
        public IInvoiceFieldAdditionalCharge BuildCharge(string description, 
                                                        double cost,
                                                        IInvoicePriceListChargeCostType costType,
                                                        Guid farmID,
                                                        Guid fieldID,
                                                        Guid createdByContactID);
    }
}
