using CropRecordsPCL.ServerConnection.PriceLists;
using System;
using System.Collections.Generic;
using System.Text.Json;

namespace CropRecordsPCL.ServerConnection.InvoicesServerRequests.PriceLists
{
    public class AddPriceListChargeRequestDTO
    {
        // Data for charge
        public InvoicePriceListChargeDTO ChargeDto { get; set; }
        // Price List
        public Guid InvoicePriceListId { get; set; }
        // Whether this charge should be applied to all tiers in the price list to be consistant with the then-default behaviour
        public bool AddToAllTiers { get; set; }

    }

}
