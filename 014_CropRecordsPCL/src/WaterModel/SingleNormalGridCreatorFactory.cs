/*
 * Picks the single-grid creator for a hydrology grid type. Types flagged DynamicGrid get the
 * dynamic creator, and every other type gets the standard one. Both creators are injected once,
 * and the same instances are handed out on every call.
 */
using Microsoft.Extensions.Logging;
using Scrutor;

namespace CropRecordsPCL.WaterModel
{
    [SRDISingleton]
    public class SingleNormalGridCreatorFactory
    {
        private readonly SingleDynamicNormalGridCreator _singleDynamicNormalGridCreator;
        private readonly SingleStandardNormalGridCreator _singleStandardNormalGridCreator;

        public SingleNormalGridCreatorFactory(SingleDynamicNormalGridCreator singleDynamicNormalGridCreator, SingleStandardNormalGridCreator singleStandardNormalGridCreator)
        {
            _singleDynamicNormalGridCreator = singleDynamicNormalGridCreator;
            _singleStandardNormalGridCreator = singleStandardNormalGridCreator;
        }

        public ISingleNormalGridCreator GetSingleNormalGridCreator(HydrologyGridType hydrologyGridType)
        {
            if (hydrologyGridType.DynamicGrid)
                return _singleDynamicNormalGridCreator;

            return _singleStandardNormalGridCreator;
        }
    }
}
