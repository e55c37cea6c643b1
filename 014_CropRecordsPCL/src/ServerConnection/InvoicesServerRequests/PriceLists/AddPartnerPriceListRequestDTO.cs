/*
 * Same fields as the non-partner add request, plus the id of the company the list is for.
 */
using System;

namespace CropRecordsPCL.ServerConnection.InvoicesServerRequests.PriceLists
{
    public class AddPartnerPriceListRequestDTO
    {
        public Guid CompanyId { get; set; }
        public string PriceListName { get; set; }
        public string AcresUnit { get; set; }
    }
}
