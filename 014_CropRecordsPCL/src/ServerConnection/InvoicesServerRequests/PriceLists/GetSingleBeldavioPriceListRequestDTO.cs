/*
 * Request naming one price list by id, with no company id.
 */
using System;

namespace CropRecordsPCL.ServerConnection.InvoicesServerRequests.PriceLists
{
    public class GetSingleBeldavioPriceListRequestDTO
    {
        public Guid PriceListId { get; set; }
    }
}
