/*
 * Result carrying back several price lists, each with its own tiers.
 */
using CropRecordsPCL.ServerConnection.PriceLists;
using System.Collections.Generic;

namespace CropRecordsPCL.ServerConnection.InvoicesServerRequests.PriceLists
{
    public class GetPriceListsResultDTO
    {
        public List<InvoicePriceListDTO> PriceLists { get; set; }

    }
}
