/*
 * Chooses the bucket limits calculator for a thematic range type. Only TwoStdDev accepts
 * clampToZero; asking for it with any other type throws NotImplementedException before any
 * calculator is built.
 */
using System;
using CropRecordsPCL.GIS.SurferGrid.ThematicRanges;
using CropRecordsPCL.GIS.SurferGrid.ThematicRanges.BucketLimitsCalculators;

namespace CropRecordsPCL.GIS.SurferGrid.ThematicRanges.BucketLimitsCalculators
{
    public class BucketLimitsCalculatorFactory
    {
        public static IBucketLimitsCalculator GetBucketLimitsCalculator(ThematicRangeType thematicRangeType, bool clampToZero)
        {
            if (thematicRangeType != ThematicRangeType.TwoStdDev && clampToZero)
                throw new NotImplementedException("Cannot clamp to zero for this type of thematic range");

            switch (thematicRangeType)
            {
                case ThematicRangeType.EqualInterval:
                    return new BucketLimitsCalculator_EqualInterval();
                case ThematicRangeType.EqualIntervalADMS:
                    return new BucketLimitsCalculator_EqualInterval_ADMS();
                case ThematicRangeType.TwoStdDev:
                    return new BucketLimitsCalculator_2StdDev(clampToZero);
                case ThematicRangeType.KMeans:
                    return new BucketLimitsCalculatorKMeans();
                case ThematicRangeType.EqualArea:
                    return new BucketLimitsCalculator_EqualArea();
                // Manual and any unlisted type return null. CalculateBucketLimits then leaves the
                // ranges' existing limits as they are, so hand-set limits survive.
                case ThematicRangeType.Manual:
                default:
                    return null;
            }
        }
    }
}
