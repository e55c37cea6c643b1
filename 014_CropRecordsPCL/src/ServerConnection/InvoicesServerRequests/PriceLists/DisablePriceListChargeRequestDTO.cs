/*
 * Request that names a charge by its id together with the id of its price list.
 */
using CropRecordsPCL.ServerConnection.PriceLists;
using System;

namespace CropRecordsPCL.ServerConnection.InvoicesServerRequests.PriceLists
{
    public class DisablePriceListChargeRequestDTO
    {
        public Guid InvoicePriceListChargeId { get; set; }

        public Guid InvoicePriceListId { get; set; }
    }
}
