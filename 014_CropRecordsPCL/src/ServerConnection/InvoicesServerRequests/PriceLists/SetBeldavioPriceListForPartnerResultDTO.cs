/*
 * Result carrying back one price list after the set call.
 */
using CropRecordsPCL.ServerConnection.PriceLists;

namespace CropRecordsPCL.ServerConnection.InvoicesServerRequests.PriceLists
{
    public class SetBeldavioPriceListForPartnerResultDTO
    {
        public InvoicePriceListDTO PriceList { get; set; }
    }
}
