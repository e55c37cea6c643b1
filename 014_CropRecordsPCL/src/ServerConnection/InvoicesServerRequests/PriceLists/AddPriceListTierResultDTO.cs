/*
 * Result carrying back one price list tier after a tier add call.
 */
using CropRecordsPCL.ServerConnection.PriceLists;

namespace CropRecordsPCL.ServerConnection.InvoicesServerRequests.PriceLists
{
    public class AddPriceListTierResultDTO
    {
        public InvoicePriceListTierDTO PriceListTier { get; set; }
    }
}
