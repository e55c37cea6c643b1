/*
 * Request naming the company whose price list is asked for.
 */
using System;

namespace CropRecordsPCL.ServerConnection.InvoicesServerRequests.PriceLists
{
    public class GetBeldavioPriceListForPartnerRequestDTO
    {
        public Guid CompanyId { get; set; }
    }
}
