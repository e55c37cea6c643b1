/*
 * Result carrying back one price list after an edit call.
 */
using CropRecordsPCL.ServerConnection.PriceLists;

namespace CropRecordsPCL.ServerConnection.InvoicesServerRequests.PriceLists
{
    public class EditPriceListResultDTO
    {
        public InvoicePriceListDTO PriceList { get; set; }
    }
}
