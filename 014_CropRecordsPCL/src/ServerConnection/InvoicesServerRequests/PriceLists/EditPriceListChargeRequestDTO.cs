/*
 * Request sending a whole charge record plus the id of the price list it belongs to.
 */
using CropRecordsPCL.ServerConnection.PriceLists;
using System;

namespace CropRecordsPCL.ServerConnection.InvoicesServerRequests.PriceLists
{
    public class EditPriceListChargeRequestDTO
    {
        public InvoicePriceListChargeDTO ChargeDto { get; set; }

        public Guid InvoicePriceListId { get; set; }

    }
}
