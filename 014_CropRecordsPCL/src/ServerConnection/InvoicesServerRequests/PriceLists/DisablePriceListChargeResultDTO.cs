/*
 * Result carrying back the single charge affected by the disable call.
 */
using CropRecordsPCL.ServerConnection.PriceLists;

namespace CropRecordsPCL.ServerConnection.InvoicesServerRequests.PriceLists
{
    public class DisablePriceListChargeResultDTO
    {
        public InvoicePriceListChargeDTO ChargeDto { get; set; }
    }
}
