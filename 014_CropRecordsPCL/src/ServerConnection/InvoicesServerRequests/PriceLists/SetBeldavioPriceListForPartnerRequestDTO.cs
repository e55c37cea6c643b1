/*
 * Request pairing a company with the price list to set for it.
 */
using System;

namespace CropRecordsPCL.ServerConnection.InvoicesServerRequests.PriceLists
{
    public class SetBeldavioPriceListForPartnerRequestDTO
    {
        public Guid CompanyId { get; set; }
        public Guid PriceListId { get; set; }
    }
}
