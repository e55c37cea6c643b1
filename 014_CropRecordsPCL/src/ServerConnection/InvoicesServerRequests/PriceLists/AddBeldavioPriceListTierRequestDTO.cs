/*
 * Request to add a named tier to an existing price list, with the minimum area it requires.
 */
using System;

namespace CropRecordsPCL.ServerConnection.InvoicesServerRequests.PriceLists
{
    public class AddBeldavioPriceListTierRequestDTO
    {
        public Guid PriceListId { get; set; }
        public string PriceListTierName { get; set; }
        public double MinimumAreaRequired { get; set; }
    }
}
