/*
 * Request to rename a price list; only the id and the new name are sent.
 */
using System;

namespace CropRecordsPCL.ServerConnection.InvoicesServerRequests.PriceLists
{
    public class EditBeldavioPriceListRequestDTO
    {
        public Guid InvoicePriceListId { get; set; }
        public string PriceListName { get; set; }
    }
}
