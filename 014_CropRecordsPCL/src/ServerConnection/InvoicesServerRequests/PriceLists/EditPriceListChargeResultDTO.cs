/*
 * Result carrying back the single charge after an edit call.
 */
using CropRecordsPCL.ServerConnection.PriceLists;

namespace CropRecordsPCL.ServerConnection.InvoicesServerRequests.PriceLists
{
    public class EditPriceListChargeResultDTO
    {
        public InvoicePriceListChargeDTO ChargeDto { get; set; }
    }
}
