/*
 * Copies benchmark yield fields between objects that implement IBenchmarkYieldProperties: ToDto
 * snapshots one into a new BenchmarkYieldDto, and FromDto writes another's values onto an existing
 * object.
 */
namespace CropRecordsPCL.Models.YieldPotentialProgram.YieldGoalGenerator.BenchmarkYield
{
    public static class BenchmarkYieldExtensions
    {

        public static BenchmarkYieldDto ToDto(this IBenchmarkYieldProperties that)
        {
            return new BenchmarkYieldDto
            {
                BenchmarkYieldId = that.BenchmarkYieldId,
                BenchmarkYieldSetId = that.BenchmarkYieldSetId,
                CropId = that.CropId,
                CropVarietyId = that.CropVarietyId,
                CropGroup = that.CropGroup,
                YieldUnit = that.YieldUnit,
                BenchmarkYieldValue = that.BenchmarkYieldValue
            };
        }

        /// <summary>
        /// Every field except BenchmarkYieldId is overwritten, including BenchmarkYieldSetId, so
        /// the target moves to the source's set. The id is copied only when includeId is true,
        /// which lets a stored row take edited values while keeping its own key.
        /// </summary>
        public static void FromDto(this IBenchmarkYieldProperties that, IBenchmarkYieldProperties dto, bool includeId = false)
        {
            that.BenchmarkYieldSetId = dto.BenchmarkYieldSetId;
            that.CropId = dto.CropId;
            that.CropVarietyId = dto.CropVarietyId;
            that.CropGroup = dto.CropGroup;
            that.YieldUnit = dto.YieldUnit;
            that.BenchmarkYieldValue = dto.BenchmarkYieldValue;
            if (includeId)
            {
                that.BenchmarkYieldId = dto.BenchmarkYieldId;
            }
        }
    }
}
