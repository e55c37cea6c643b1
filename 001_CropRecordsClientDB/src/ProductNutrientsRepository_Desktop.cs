/*
 * Desktop variant of the lazy-loading product nutrients repository; it hands the fertilizer, blend
 * and blend-fertilizer lazy loaders to the base class and adds nothing.
 */
using CropRecordsPCL;
using CropRecordsPCL.Models;

namespace CropRecordsClientDB
{
    [SRDISingletonAsInterfaces]
    public class ProductNutrientsRepository_Desktop : ProductNutrientsLazyLoaderRepository
    {
        public ProductNutrientsRepository_Desktop(IFertilizer_LazyLoader fertilizerLazyLoader, IBlend_LazyLoader blendLazyLoader,
            IBlendFertilizer_LazyLoader blendFertilizerLazyLoader) : base(fertilizerLazyLoader,
            blendLazyLoader, blendFertilizerLazyLoader)
        {
        }
    }
}
