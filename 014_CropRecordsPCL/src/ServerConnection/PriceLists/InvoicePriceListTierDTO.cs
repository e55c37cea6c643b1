/*
 * One tier of a price list, holding its name, the minimum area it needs and the charges attached
 * to it.
 */
using System;
using System.Collections.Generic;

namespace CropRecordsPCL.ServerConnection.PriceLists
{
    public class InvoicePriceListTierDTO
    {
        public Guid InvoicePriceListTierId { get; set; }
        public string TierName { get; set; }
        public double MinimumAreaRequired { get; set; }
        public List<InvoicePriceListChargeDTO> Charges { get; set; }
    }
}
