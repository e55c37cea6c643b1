/*
 * Names the invoice cost types and decides whether a cost type may be paired with a charge type.
 * Both public overloads reduce their arguments to type-name strings and share one private check.
 */
using CropRecordsPCL.Models.Invoices.InvoicePricing.InvoicePriceLists.InvoicePriceListChargeTypes;
using CropRecordsPCL.ServerConnection.PriceLists;
using CropRecordsServerDB_Standard.Models.Invoices.InvoicePricing.InvoicePriceLists.InvoicePriceListChargeTypes;

namespace CropRecordsPCL.Models.Invoices.InvoicePricing.InvoicePriceLists.InvoicePriceListChargeCostTypes;

public static class InvoiceCostTypes
{
    public static readonly string Single = "single";
    public static readonly string PerAcre = "peracre";
    public static readonly string SwatMaps = "swatmaps";
    public static readonly string AnnualAcres = "annualacres";
}

public static class InvoicePriceListChargeCostType_Manager
{
    /// <summary>
    /// The annual-acres cost type and the annual-acres charge type must occur together or not at
    /// all, and the same holds for swat maps. For example, cost type "peracre" with an annual-acres
    /// charge type returns false, while a pair where neither side is annual acres or swat maps
    /// returns true. Comparison is exact and case-sensitive.
    /// </summary>
    private static bool IsValidOnChargeType(string costType, string chargeType)
    {
        if ((costType == InvoiceCostTypes.AnnualAcres) != (chargeType == InvoiceChargeTypes.AnnualAcres)) return false;
        if ((costType == InvoiceCostTypes.SwatMaps) != (chargeType == InvoiceChargeTypes.SwatMaps)) return false;

        return true;
    }

    public static bool IsValidOnChargeType(this IInvoicePriceListChargeCostType costType, IInvoicePriceListChargeType chargeType)
    {
        return IsValidOnChargeType(costType.TypeName, chargeType.TypeName);
    }
    
    public static bool IsValidOnChargeType(this InvoicePriceListChargeCostTypeDTO costType, InvoicePriceListChargeTypeDTO chargeType)
    {
        return IsValidOnChargeType(costType.TypeName, chargeType.TypeName);
    }
}
