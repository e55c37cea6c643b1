/*
 * Holds one product's units, nutrient factors, density and identity, and provides naming, matching
 * and id helpers on top of them. Identity and equality come only from ProductItem.
 */
using CropRecordsPCL.Helper;

namespace CropRecordsPCL.Models.Fertilizer.ProductNutrients;

public class ProductNutrientsDto
{
    /// <summary>
    /// Sentinel for "no density"; since IsLiquid is LbsUSGallon &gt; 0, zero is also treated as
    /// solid.
    /// </summary>
    public const double LbsUSGallonUndefined = -1;

    public bool IsLiquid => LbsUSGallon > 0;
    public bool IsSolid => !IsLiquid;

    public string ProductUnits { get; set; } = "lbs/ac";
    public string ProductMetricUnits { get; set; } = "kg/ha";
    public ProductItemDto ProductItem { get; set; } = ProductItemDto.Unknown;
    public NutrientsDto OriginalNutrientFactors { get; set; } = new NutrientsDto();
    public NutrientsDto NutrientsFactors { get; set; } = new NutrientsDto();

    public double LbsUSGallon { get; set; } = LbsUSGallonUndefined;
    /// <summary>
    /// Imperial density is the US figure divided by UnitConversion.ImperialGallonsPerUSGallon;
    /// solids report 0, not the sentinel.
    /// </summary>
    public double LbsPerImperialGallon => IsLiquid ? LbsUSGallon / UnitConversion.ImperialGallonsPerUSGallon : 0;

    /// <summary>
    /// Both nutrient sets are copied into new NutrientsDto objects through ToDto, so in-place sums
    /// on the clone, such as SumNutrients, leave the original unchanged.
    /// </summary>
    public ProductNutrientsDto Clone()
    {
        return new ProductNutrientsDto()
        {
            ProductUnits = ProductUnits,
            ProductMetricUnits = ProductMetricUnits,
            NutrientsFactors = NutrientsFactors.ToDto(),
            ProductItem = ProductItem.Clone(),
            LbsUSGallon = LbsUSGallon,
            OriginalNutrientFactors = OriginalNutrientFactors.ToDto()
        };
    }

    /// <summary>
    /// Prefers the short description, while ToDisplayString prefers the long one; the fallbacks are
    /// also different: empty here and "Unknown" there.
    /// </summary>
    public string ToDefaultName()
    {
        if (!string.IsNullOrWhiteSpace(ProductItem.ShortDescription))
            return ProductItem.ShortDescription;

        if (!string.IsNullOrWhiteSpace(ProductItem.Description))
            return ProductItem.Description;

        return string.Empty;
    }

    public string ToDisplayString()
    {
        if (!string.IsNullOrWhiteSpace(ProductItem.Description))
            return ProductItem.Description;

        if (!string.IsNullOrWhiteSpace(ProductItem.ShortDescription))
            return ProductItem.ShortDescription;

        return "Unknown";
    }

    public string GetUniqueKey() => ProductItem.GetUniqueKey();
    /// <summary>
    /// True only when the product kind matches: a blend is checked against the target's blend id
    /// and a fertilizer against its fertilizer id.
    /// </summary>
    public bool Matches(IFertilityPlanCropPlantingBlendProperties target)
    {
        return (ProductItem.IsBlend() && target.IsForBlend(ProductItem.Id)) ||
               (ProductItem.IsFertilizer() && target.IsForFertilizer(ProductItem.Id));
    }

    public bool Matches(IFertilityPlanBlendProperties target)
    {
        return (ProductItem.IsBlend() && target.IsForBlend(ProductItem.Id)) ||
               (ProductItem.IsFertilizer() && target.IsForFertilizer(ProductItem.Id));
    }

    /// <summary>
    /// Returns Guid.Empty unless the product is a blend; GetFertilizerId follows the same rule for
    /// fertilizers.
    /// </summary>
    public Guid GetBlendId()
    {
        return !ProductItem.IsBlend() ? Guid.Empty : ProductItem.Id;
    }

    public Guid GetFertilizerId()
    {
        return !ProductItem.IsFertilizer() ? Guid.Empty : ProductItem.Id;
    }

    /// <summary>
    /// Two instances are equal when their ProductItem values are equal, whatever their nutrients,
    /// units or density; the hash follows the same rule.
    /// </summary>
    public bool Equals(ProductNutrientsDto obj) => ProductItem.Equals(obj.ProductItem);
    public override bool Equals(object obj) => obj is ProductNutrientsDto objNutrients && Equals(objNutrients);
    public override int GetHashCode() => ProductItem.GetHashCode();

    public static ProductNutrientsDto Empty()
    {
        return new ProductNutrientsDto();
    }
}
