/*
 * Looks up fertilizers and the custom products of a blend, and builds a ProductNutrientsDto
 * asynchronously from a fertilizer ID, a blend or a single blend fertilizer.
 */
using System.Collections.Generic;
using System;
using System.Threading.Tasks;
using CropRecordsPCL.Models.Fertilizer.ProductNutrients;

namespace CropRecordsPCL.Models
{
    public interface IProductNutrientsRepository
    {
        Task<IFertilizerProperties> GetFertilizer(Guid id);
        Task<IEnumerable<IBlendFertilizerProperties>> GetCustomProducts(IBlendProperties source);
        Task<ProductNutrientsDto> Build(Guid fertilizerId);
        Task<ProductNutrientsDto> Build(IBlendProperties source);
        Task<ProductNutrientsDto> Build(IBlendFertilizerProperties source);
    }
}
