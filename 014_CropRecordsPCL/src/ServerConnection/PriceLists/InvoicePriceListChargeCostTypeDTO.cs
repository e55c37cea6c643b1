/*
 * Lookup entry for a cost type: an id, a type name and a display name.
 */
using System;

namespace CropRecordsPCL.ServerConnection.PriceLists
{
    public class InvoicePriceListChargeCostTypeDTO
    {
        public Guid InvoicePriceListChargeCostTypeId { get; set; }
        public string TypeName { get; set; }
        public string DisplayName { get; set; }
    }
}
