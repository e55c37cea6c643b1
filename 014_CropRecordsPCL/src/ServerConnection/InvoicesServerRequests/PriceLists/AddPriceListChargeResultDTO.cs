/*
 * Result of adding a charge, returning a list of charges rather than one.
 */
using CropRecordsPCL.ServerConnection.PriceLists;
using System.Collections.Generic;

namespace CropRecordsPCL.ServerConnection.InvoicesServerRequests.PriceLists
{
    public class AddPriceListChargeResultDTO
    {
        public List<InvoicePriceListChargeDTO> ChargeDtos { get; set; }
    }
}
