
/*
 * Builds ProductNutrientsDto values that describe a product's units, its nutrient factors and its
 * weight per US gallon. A single catalog fertilizer is read through the abstract GetFertilizer. A
 * blend is built by building each catalog component the same way, scaling it by its percentage and
 * summing, and then adding the custom products supplied by GetCustomProducts. Subclasses provide
 * only the two data lookups.
 */
namespace CropRecordsPCL.Models.Fertilizer.ProductNutrients;

public interface IProductNutrientsRepository
{
    public Task<ProductNutrientsDto> Build(Guid fertilizerId);
    public Task<ProductNutrientsDto> Build(IBlendProperties source);
    Task<ProductNutrientsDto> Build(IBlendFertilizerProperties source);
}

public abstract class BaseProductNutrientsRepository : CropRecordsPCL.Models.IProductNutrientsRepository
{
    /// <summary>
    /// Subclasses load the fertilizer; if this returns null, Build(Guid) throws BuildProductError.
    /// </summary>
    public abstract Task<IFertilizerProperties> GetFertilizer(Guid id);
    public abstract Task<IEnumerable<IBlendFertilizerProperties>> GetCustomProducts(IBlendProperties source);

    public async Task<ProductNutrientsDto> Build(Guid fertilizerId)
    {
        var fertilizerProperties = await GetFertilizer(fertilizerId);
        if (fertilizerProperties == null)
            throw new BuildProductError($"Fertilizer not found: {fertilizerId}");

        return new ProductNutrientsDto()
        {
            LbsUSGallon = fertilizerProperties.Liquid ? fertilizerProperties.LbsPerUsGallon() : ProductNutrientsDto.LbsUSGallonUndefined,
            ProductUnits = fertilizerProperties.GetImperialUnits(),
            ProductMetricUnits = fertilizerProperties.GetMetricUnits(),
            NutrientsFactors = fertilizerProperties.ToNutrientNormalizedRatios(),
            ProductItem = fertilizerProperties.ToProductItem(),
            OriginalNutrientFactors = fertilizerProperties.ToNutrients()
        };
    }

    /// <summary>
    /// Keys in the percentage lookup are fertilizer ids and values are percentages; Guid.Empty keys
    /// are skipped, and any missing component aborts the whole blend with BuildProductError.
    /// </summary>
    public async Task<ProductNutrientsDto> Build(IBlendProperties source)
    {
        var percentageLookUp = source.GetFertilizerPercentageLookUp();
        var components = new List<ProductNutrientsDto>();
        foreach (var id in percentageLookUp.Keys.Where(id => id != Guid.Empty))
        {
            var component = await Build(id);
            if (component == null)
                throw new BuildProductError($"Blend component fertilizer {id} not found.");
            components.Add(component);
        }

        // The custom products are materialized once because they are read three times: for
        // factors, original factors and density.
        var customProducts = (await GetCustomProducts(source)).ToList();
        var customFertilizerFactor =
            customProducts.ToNutrientLbsPerAcresFactors(source);
        // The custom parts' original factors are scaled by BlendPercent, like the catalog
        // components below.
        var customFertilizerNutrientOriginalFactors = customProducts.ToBlendPercentWeightedNutrientsDto();
        // Each component is weighted by percent/100 and the weighted values are summed; e.g. 50%
        // of a component with N 0.46 adds 0.23 N. The lookup is indexed by the component's
        // ProductItem.Id, so that id must be a key in it.
        var nutrientsFactors =
            components.Select(p =>
                p.NutrientsFactors.ForEachNutrient(n => n * (percentageLookUp[p.ProductItem.Id] / 100d))).GetNutrientsSum().ToDto();
        var originalFactors =
            components.Select(p =>
                p.OriginalNutrientFactors.ForEachNutrient(n => n * (percentageLookUp[p.ProductItem.Id] / 100d))).GetNutrientsSum().ToDto();

        var result = new ProductNutrientsDto()
        {
            ProductUnits = source.GetImperialUnits(),
            ProductMetricUnits = source.GetMetricUnits(),
            ProductItem = source.ToProductItem(),
            NutrientsFactors = nutrientsFactors ,
            OriginalNutrientFactors = originalFactors,
            LbsUSGallon = !source.Liquid
                ? -1
                : components.Sum(p => p.LbsUSGallon * (percentageLookUp[p.ProductItem.Id] / 100d))
        };


        // SumNutrients changes result's nutrient objects in place, adding the custom products'
        // contributions to the catalog totals.
        result.NutrientsFactors.SumNutrients(customFertilizerFactor);
        result.OriginalNutrientFactors.SumNutrients(customFertilizerNutrientOriginalFactors);

        // Solid blends add 0 and so keep -1; liquid blends add each custom product's density
        // weighted by its BlendPercent.
        result.LbsUSGallon += !source.Liquid
            ? 0
            : customProducts.Sum(p =>
                p.LbsPerUsGallon() * p.BlendPercent / 100d);

        return result;
    }

    /// <summary>
    /// Both nutrient sets come straight from ToNutrients, with no normalization; the method awaits
    /// nothing, so it completes synchronously.
    /// </summary>
    public async Task<ProductNutrientsDto> Build(IBlendFertilizerProperties source)
    {
        return new ProductNutrientsDto()
        {
            LbsUSGallon = source.Liquid ? source.LbsPerUsGallon() : ProductNutrientsDto.LbsUSGallonUndefined,
            ProductUnits = source.GetImperialUnits(),
            ProductMetricUnits = source.GetMetricUnits(),
            NutrientsFactors = source.ToNutrients(),
            ProductItem = source.ToProductItem(),
            OriginalNutrientFactors = source.ToNutrients()
        };
    }
}
