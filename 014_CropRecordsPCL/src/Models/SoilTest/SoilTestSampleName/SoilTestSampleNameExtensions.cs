/*
 * Copies soil-test sample name values between implementations of the shared properties interface.
 * ToDto builds a new DTO holding every property of the source. FromDto overwrites an existing
 * target field by field: its field, field area link, name, order, sampling method and locations.
 */
using System;
namespace CropRecordsPCL.Models.SoilTest.SoilTestSampleName
{
    public static class SoilTestSampleNameExtensions
    {
        public static SoilTestSampleNameDto ToDto(this ISoilTestSampleNameProperties source)
        {
            return new SoilTestSampleNameDto
            {
                FieldID = source.FieldID,
                Obsolete = source.Obsolete,
                SampleName = source.SampleName,
                SoilTestFieldAreaID = source.SoilTestFieldAreaID,
                SoilTestSampleNameID = source.SoilTestSampleNameID,
                SortOrder = source.SortOrder,
                SamplingMethod = source.SamplingMethod,
                Locations = source.Locations,
            };
        }

        public static void FromDto(this ISoilTestSampleNameProperties target, ISoilTestSampleNameProperties source, bool includeId = false)
        {
            target.FieldID = source.FieldID;
            target.Obsolete = source.Obsolete;
            target.SampleName = source.SampleName;
            target.SoilTestFieldAreaID = source.SoilTestFieldAreaID;
            target.SortOrder = source.SortOrder;
            target.SamplingMethod = source.SamplingMethod;
            target.Locations = source.Locations;
            // The sample name id is copied only when includeId is true, so by default the target
            // keeps its own key while taking all other values.
            if (includeId)
            {
                target.SoilTestSampleNameID = source.SoilTestSampleNameID;
            }
        }
    }
}
