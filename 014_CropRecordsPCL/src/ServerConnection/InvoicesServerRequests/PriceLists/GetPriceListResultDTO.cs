/*
 * Result carrying one price list back from a get call.
 */
using CropRecordsPCL.ServerConnection.PriceLists;

namespace CropRecordsPCL.ServerConnection.InvoicesServerRequests.PriceLists
{
    public class GetPriceListResultDTO
    {
        public InvoicePriceListDTO PriceList { get; set; }
    }
}
