using System;
using System.Collections.Generic;

namespace CropRecordsPCL.ServerConnection.PriceLists
{
    public class InvoicePriceListDTO
    {
        public Guid InvoicePriceListId { get; set; }
        public string ListName { get; set; }

        /// <summary>
        /// The unit against which all tier charges in this price list are calculated
        /// </summary>
        public string AcresUnit { get; set; }
        /// <summary>
        /// Tiers are listed per price list, each with its own charges.
        /// </summary>
        public List<InvoicePriceListTierDTO> PriceListTiers { get; set; }
    }
}
