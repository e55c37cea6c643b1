/*
 * Result carrying back one price list after an add call.
 */
using CropRecordsPCL.ServerConnection.PriceLists;

namespace CropRecordsPCL.ServerConnection.InvoicesServerRequests.PriceLists
{
    public class AddPriceListResultDTO
    {
        public InvoicePriceListDTO PriceList { get; set; }
    }
}
