/*
 * Result returning two lookup lists at once, charge types and cost types, where each entry is an
 * id with a type name and a display name.
 */
using CropRecordsPCL.ServerConnection.PriceLists;
using System.Collections.Generic;

namespace CropRecordsPCL.ServerConnection.InvoicesServerRequests.PriceLists
{
    public class GetPriceListEditorChargeTypesResultDTO
    {
        public List<InvoicePriceListChargeTypeDTO> ChargeTypes { get; set; }

        public List<InvoicePriceListChargeCostTypeDTO> CostTypes { get; set; }
    }
}
