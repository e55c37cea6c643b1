/*
 * Lookup entry for a charge type: an id, a type name and a display name.
 */
using System;

namespace CropRecordsPCL.ServerConnection.PriceLists
{
    public class InvoicePriceListChargeTypeDTO
    {
        public Guid InvoicePriceListChargeTypeId { get; set; }
        public string TypeName { get; set; }
        public string DisplayName { get; set; }
    }
}
