/*
 * Supplies the base nutrient repository with fertilizers and blend components from lazy loaders,
 * and caches the ProductNutrientsDto built for each id. The first request for an id calls the base
 * Build and stores the result; later requests return the same cached instance. Fertilizers and
 * blends are kept in separate dictionaries, and entries stay for the lifetime of the instance.
 */
using CropRecordsPCL.Models;
using CropRecordsPCL.Models.Fertilizer.ProductNutrients;

namespace CropRecordsClientDB
{
    public class ProductNutrientsLazyLoaderRepository : BaseProductNutrientsRepository
    {
        private IFertilizer_LazyLoader _FertilizerLazyLoader;
        private IBlend_LazyLoader _BlendLazyLoader;
        private IBlendFertilizer_LazyLoader _BlendFertilizerLazyLoader;
        /// <summary>
        /// These are keyed by fertilizer or blend id and filled only by GetFertilizerProduct and
        /// GetBlendProduct.
        /// </summary>
        private Dictionary<Guid, ProductNutrientsDto> fertilizerProductNutrients = null;
        private Dictionary<Guid, ProductNutrientsDto> blendProductNutrients = null;

        public ProductNutrientsLazyLoaderRepository(
            IFertilizer_LazyLoader FertilizerLazyLoader,
            IBlend_LazyLoader BlendLazyLoader,
            IBlendFertilizer_LazyLoader BlendFertilizerLazyLoader
            )
            : base()
        {
            _FertilizerLazyLoader = FertilizerLazyLoader;
            _BlendLazyLoader = BlendLazyLoader;
            _BlendFertilizerLazyLoader = BlendFertilizerLazyLoader;

            fertilizerProductNutrients = new Dictionary<Guid, ProductNutrientsDto>();
            blendProductNutrients = new Dictionary<Guid, ProductNutrientsDto>();
        }

        /// <summary>
        /// No await is used, so the synchronous loader result is wrapped in an already-completed
        /// task.
        /// </summary>
        public override async Task<IFertilizerProperties> GetFertilizer(Guid id)
        {
            return _FertilizerLazyLoader.GetByID(id);
        }

        /// <summary>
        /// Returns the component fertilizers of a blend as given by the blend-fertilizer loader.
        /// </summary>
        public override async Task<IEnumerable<IBlendFertilizerProperties>> GetCustomProducts(IBlendProperties source)
        {
            return await _BlendFertilizerLazyLoader.GetByBlend(source);
        }

        public async Task<ProductNutrientsDto> GetFertilizerProduct(Guid id)
        {
            ProductNutrientsDto existingProductNutrients;
            // On a cache hit, the instance built earlier is returned without calling Build again.
            if (fertilizerProductNutrients.TryGetValue(id, out existingProductNutrients))
            {
                return existingProductNutrients;
            }
            
            var newProductNutrients = await Build(id);
            fertilizerProductNutrients[id] = newProductNutrients;
            return newProductNutrients;
        }

        public async Task<ProductNutrientsDto> GetBlendProduct(Guid id)
        {
            ProductNutrientsDto existingProductNutrients;
            if (blendProductNutrients.TryGetValue(id, out existingProductNutrients))
            {
                return existingProductNutrients;
            }

            // Unlike the fertilizer path, the blend is loaded first, and the Build overload that
            // takes a blend is used.
            var blend = _BlendLazyLoader.GetByID(id);
            var newProductNutrients = await Build(blend);
            blendProductNutrients[id] = newProductNutrients;
            return newProductNutrients;
        }
    }
}
