/*
 * Request naming one price list by id together with its company.
 */
using System;

namespace CropRecordsPCL.ServerConnection.InvoicesServerRequests.PriceLists
{
    public class GetSinglePartnerPriceListRequestDTO
    {
        public Guid CompanyId { get; set; }
        public Guid PriceListId { get; set; }
    }
}
