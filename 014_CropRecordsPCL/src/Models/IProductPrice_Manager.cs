// Field and extension methods for product prices.
namespace CropRecordsPCL.Models;
public static class IProductPrice_Manager
{
    /// <summary>
    /// These labels are the PriceUnit strings that the methods below match exactly and
    /// case-sensitively; litre and short-ton units are matched by the literals "$/L" and "$/ton"
    /// instead.
    /// </summary>
    public const string DollarsPerTonneDescription = "$/tonne";
    public const string DollarsPerPoundDescription = "$/lb";
    public const string DollarsPerImperialGallonDescription = "$/gal IMP";
    public const string DollarsPerUSGallonDescription = "$/gal US";
    public const string DollarsPerKgDescription = "$/kg";

    /// <summary>
    /// Returns true if the product price unit is a liquid unit, false otherwise.
    /// </summary>
    public static bool IsProductPriceUnitLiquid(string productPricingUnit)
    {
        // Only imperial gallons, US gallons and litres count as liquid; any other text, including
        // null or a different casing such as "$/l", returns false.
        var isLiquid = false;
        if (productPricingUnit == DollarsPerImperialGallonDescription
                || productPricingUnit == DollarsPerUSGallonDescription
                || productPricingUnit == "$/L")
        {
            isLiquid = true;
        }
        return isLiquid;
    }

    /// <summary>
    /// Instantiates a new PricePerQuantity object.
    /// </summary>
    public static PricePerQuantity PricePerQuantity(this IProductPrice productPrice, double lbsPerImperialGallon)
    {
        // The density is stored unchanged and the price is copied from the product price; the
        // switch then sets only UnitPer, the unit with its "$/" prefix removed, e.g. "$/gal US"
        // gives "gal US".
        var returnValue = new PricePerQuantity();
        returnValue.LbsPerImperialGallon = lbsPerImperialGallon;
        returnValue.Price = productPrice.Price;

        // A PriceUnit that matches no case leaves UnitPer at whatever PricePerQuantity starts
        // with, and no error is raised, so check UnitPer before using the result.
        switch (productPrice.PriceUnit)
        {
            case DollarsPerPoundDescription:
                returnValue.UnitPer = "lb";
                break;
            case DollarsPerImperialGallonDescription:
                returnValue.UnitPer = "gal IMP";
                break;
            case DollarsPerUSGallonDescription:
                returnValue.UnitPer = "gal US";
                break;
            case DollarsPerTonneDescription:
                returnValue.UnitPer = "tonne";
                break;
            case DollarsPerKgDescription:
                returnValue.UnitPer = "kg";
                break;
            case "$/L":
                returnValue.UnitPer = "L";
                break;
            case "$/ton":
                returnValue.UnitPer = "ton";
                break;
        }
        return returnValue;
    }
}
