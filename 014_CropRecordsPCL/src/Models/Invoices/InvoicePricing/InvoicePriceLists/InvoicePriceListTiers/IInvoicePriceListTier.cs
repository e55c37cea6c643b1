/*
 * Tier of a price list, with a name, a minimum area figure, and the charges priced at that tier.
 */
using CropRecordsPCL.Models.Invoices.InvoicePricing.InvoicePriceLists.InvoicePriceListCharges;
using System;
using System.Collections.Generic;

namespace CropRecordsPCL.Models.Invoices.InvoicePricing.InvoicePriceLists.InvoicePriceListTiers
{
    public interface IInvoicePriceListTier
    {
        Guid InvoicePriceListTierID { get; set; }
        Guid InvoicePriceListID { get; set; }
        string TierName { get; set; }
        /// <summary>
        /// The tier has no unit field of its own; the owning price list carries AcresUnit.
        /// </summary>
        double MinimumAreaRequired { get; set; }
        List<IInvoicePriceListCharge> Charges { get; set; }
        void ClearObject();
    }
}
