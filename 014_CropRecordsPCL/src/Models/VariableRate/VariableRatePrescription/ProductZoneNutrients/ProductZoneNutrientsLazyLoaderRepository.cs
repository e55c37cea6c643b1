/*
 * Supplies fertilizer and blend nutrient data to the base zone-nutrient repository by forwarding
 * each lookup to a CropRecordsClientDB repository built from three lazy loaders.
 */
using CropRecordsClientDB;
using System;
using System.Threading.Tasks;
using CropRecordsPCL.Models.Fertilizer.ProductNutrients;

namespace CropRecordsPCL.Models.VariableRate.VariableRatePrescription.ProductZoneNutrients;

public class ProductZoneNutrientsLazyLoaderRepository : BaseProductZoneNutrientsRepository
{
  private readonly CropRecordsClientDB.ProductNutrientsLazyLoaderRepository ProductNutrientsLazyLoaderRepository;

  /// <summary>
  /// The inner repository is built once here from the fertilizer, blend and blend-fertilizer
  /// loaders, and every lookup reuses it.
  /// </summary>
  public ProductZoneNutrientsLazyLoaderRepository(IFertilizer_LazyLoader FertilizerLazyLoader, IBlend_LazyLoader BlendLazyLoader, IBlendFertilizer_LazyLoader BlendFertilizerLazyLoader)
  {
    ProductNutrientsLazyLoaderRepository = new CropRecordsClientDB.ProductNutrientsLazyLoaderRepository(FertilizerLazyLoader, BlendLazyLoader, BlendFertilizerLazyLoader);
  }
  /// <summary>
  /// Awaits the inner repository and returns its result for the id unchanged.
  /// </summary>
  public override async Task<ProductNutrientsDto> GetFertilizerProduct(Guid id)
  {
    return await ProductNutrientsLazyLoaderRepository.GetFertilizerProduct(id);
  }

  public override async Task<ProductNutrientsDto> GetBlendProduct(Guid id)
  {
    return await ProductNutrientsLazyLoaderRepository.GetBlendProduct(id);
  }
}
