/*
 * Loads nutrient data for a fertilizer product or a blend product by Guid. It also builds zone
 * nutrient results as async streams, with one overload for a single prescription and one for many,
 * both given the farm.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using CropRecordsPCL.Models.Fertilizer.ProductNutrients;

namespace CropRecordsPCL.Models.VariableRate.VariableRatePrescription.ProductZoneNutrients;

public interface IProductZoneNutrientsRepository
{
    Task<ProductNutrientsDto> GetFertilizerProduct(System.Guid id);
    Task<ProductNutrientsDto> GetBlendProduct(System.Guid id);
    IAsyncEnumerable<ProductZoneNutrientsDto> Build(IVariableRatePrescriptionProperties source, IFarmProperties farm);
    IAsyncEnumerable<VariableRatePrescriptionProductZoneNutrientsDto> Build(IEnumerable<IVariableRatePrescriptionProperties> sources, IFarmProperties farm);
}
