/*
 * Turns variable-rate prescriptions into per-product zone nutrient records. The
 * single-prescription Build reads the prescription's products and fetches each one's nutrient data
 * through the abstract fertilizer and blend lookups that a subclass supplies. It then pairs that
 * data with the product's zone rates and yields one record per product. The multi-prescription
 * Build wraps each prescription's DTO around those records. If neither lookup returns data, a
 * placeholder product with new, empty nutrient factors is used. Both Builds are async streams, so
 * lookups run only as the caller enumerates.
 */
using CropRecordsPCL.Calculations.Nutrients;
using CropRecordsPCL.Models.Farm;
using CropRecordsPCL.Models.Farm.Farm;

namespace CropRecordsPCL.Models.VariableRate.VariableRatePrescription.ProductZoneNutrients;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using CropRecordsPCL.Models.Fertilizer.ProductNutrients;

public abstract class BaseProductZoneNutrientsRepository : IProductZoneNutrientsRepository
{
    public abstract Task<ProductNutrientsDto> GetFertilizerProduct(Guid id);
    public abstract Task<ProductNutrientsDto> GetBlendProduct(Guid id);

    public async IAsyncEnumerable<ProductZoneNutrientsDto> Build(IVariableRatePrescriptionProperties source, IFarmProperties farm)
    {
        // If ToData returns null or another data type, a default-constructed data object is used
        // instead, so the method does not fail on an unexpected type.
        var vrpData = source.ToData() as VariableRatePrescription_Data_V1 ?? new VariableRatePrescription_Data_V1();
        var products = vrpData.Products;
        foreach (VRMRProduct product in products)
        {
            var pZoneNutrientsDto = null as ProductZoneNutrientsDto;

            var productNutrients = await GetProductNutrients(product);
            // Zone numbers come from each rate's position in ZoneRates, so rates [120, 80] become
            // zones 0 and 1.
            pZoneNutrientsDto = new ProductZoneNutrientsDto
            {
                IsForMetricFarm = farm.IsMetric(),
                ProductNutrients = productNutrients,
                ZoneRates = product.ZoneRates.Select((zoneRate, i) => new ZoneRateDto
                {
                    Zone = i,
                    Rate = zoneRate
                }).ToArray()
            };
            
            // Handle actual nitrogen unit conversion
            if (pZoneNutrientsDto is { IsForMetricFarm: true } && pZoneNutrientsDto.ProductNutrients is { ProductUnits: "lbs/ac Actual N" })
            {
                // On metric farms, a product measured in "lbs/ac Actual N" has its working factors
                // set back to its original factors.
                pZoneNutrientsDto.ProductNutrients.NutrientsFactors = pZoneNutrientsDto.ProductNutrients.OriginalNutrientFactors;
            }

            yield return pZoneNutrientsDto;
        }
    }

    public async IAsyncEnumerable<VariableRatePrescriptionProductZoneNutrientsDto> Build(IEnumerable<IVariableRatePrescriptionProperties> sources, IFarmProperties farm)
    {
        foreach (var source in sources)
        {
            var productNutrientsDto = new VariableRatePrescriptionProductZoneNutrientsDto
            {
                Prescription = source.ToDto(),
                ProductZoneNutrientsList = []
            };

            // All product records for a prescription are added to its list before the prescription
            // is yielded, so the caller receives each prescription complete.
            await foreach (var productZoneNutrientDto in Build(source, farm))
            {
                productNutrientsDto.ProductZoneNutrientsList.Add(productZoneNutrientDto);
            }

            yield return productNutrientsDto;
        }
    }

    /// <summary>
    /// When both IDs are set, both lookups run and the blend result, even a null one, replaces the
    /// fertilizer result. A null final result falls back to lbs/ac and kg/ha units with new
    /// NutrientsDto factors.
    /// </summary>
    private async Task<ProductNutrientsDto> GetProductNutrients(VRMRProduct product)
    {
        ProductNutrientsDto? result = null;
        
        if (product.FertilizerID != Guid.Empty)
        {
            result = await GetFertilizerProduct(product.FertilizerID);
        }
        
        // added a second if statement in case of ID duplication
        if (product.BlendID != Guid.Empty)
        {
            result = await GetBlendProduct(product.BlendID);
        }

        // return the result if we managed to retrieve it
        if (result != null)
        {
            return result;
        }
        
        // we failed, return the unknown
        return new ProductNutrientsDto
        {
            ProductUnits = "lbs/ac",
            ProductMetricUnits = "kg/ha",
            ProductItem = GetFallbackItem(product),
            NutrientsFactors = new NutrientsDto(),
            OriginalNutrientFactors = new NutrientsDto(),
        };
    }

    /// <summary>
    /// Checks the fertilizer ID first, so a product with both IDs set gets a fertilizer item here
    /// even though GetProductNutrients uses the blend lookup last.
    /// </summary>
    private ProductItemDto GetFallbackItem(VRMRProduct product)
    {
        if (product.FertilizerID != Guid.Empty)
        {
            return new FertilizerDto
            {
                FertilizerID = product.FertilizerID,
                FertilizerName = product.ProductName,

            }.ToProductItem();
        }
        
        // added a second if statement in case of ID duplication
        if (product.BlendID != Guid.Empty)
        {
            return new BlendDto()
            {
                BlendID = product.BlendID,
                Description = product.ProductName,

            }.ToProductItem();
        }
        
        // neither a fertilizer nor a blend, so return unknown
        return ProductItemDto.Unknown;
    }
}
