/*
 * Request naming the company whose price lists are asked for.
 */
using System;

namespace CropRecordsPCL.ServerConnection.InvoicesServerRequests.PriceLists
{
    public class GetPartnerPriceListsRequestDTO
    {
        public Guid CompanyId { get; set; }
    }
}
