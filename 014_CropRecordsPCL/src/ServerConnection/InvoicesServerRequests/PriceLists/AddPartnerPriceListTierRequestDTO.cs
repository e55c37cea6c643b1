/*
 * Tier creation request like the non-partner one, with the company id added alongside the price
 * list id.
 */
using System;

namespace CropRecordsPCL.ServerConnection.InvoicesServerRequests.PriceLists
{
    public class AddPartnerPriceListTierRequestDTO
    {
        public Guid CompanyId { get; set; }
        public Guid PriceListId { get; set; }
        public string PriceListTierName { get; set; }
        public double MinimumAreaRequired { get; set; }
    }
}
