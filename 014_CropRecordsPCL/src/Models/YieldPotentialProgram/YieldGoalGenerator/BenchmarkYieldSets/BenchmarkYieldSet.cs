/*
 * Holds the plain data form of a benchmark yield set and extension methods for any
 * IBenchmarkYieldSetProperties: DateTimeFrom and DateTimeTo turn the stored tick counts into
 * DateTime values, ToDto copies every property into a new BenchmarkYieldSetDto, and FromDto copies
 * them back onto an existing object.
 */
using System;

namespace CropRecordsPCL.Models.YieldPotentialProgram.YieldGoalGenerator.BenchmarkYieldSets
{

    public class BenchmarkYieldSetDto: IBenchmarkYieldSetProperties
    {
        public Guid BenchmarkYieldSetId { get; set; }

        /// <summary>
        /// These are tick counts read by new DateTime(long): 0 gives midnight on 1 January 0001,
        /// and a negative value or one beyond DateTime.MaxValue.Ticks makes the conversion throw
        /// ArgumentOutOfRangeException.
        /// </summary>
        public long DateFrom { get; set; }
        public long DateTo { get; set; }

        public string Region { get; set; }

        public string Description { get; set; }

        public double PredictionMultiplier { get; set; }

        public bool Active { get; set; }
    }


    public static class BenchmarkYieldSetExtensions
    {
        public static DateTime DateTimeTo(this IBenchmarkYieldSetProperties source)
        {
            return new DateTime(source.DateTo);
        }
        public static DateTime DateTimeFrom(this IBenchmarkYieldSetProperties source)
        {
           return new DateTime(source.DateFrom);
        }


        public static BenchmarkYieldSetDto ToDto(this IBenchmarkYieldSetProperties that)
        {
            return new BenchmarkYieldSetDto
            {
                BenchmarkYieldSetId = that.BenchmarkYieldSetId,
                DateFrom = that.DateFrom,
                DateTo = that.DateTo,
                Region = that.Region,
                Description = that.Description,
                PredictionMultiplier = that.PredictionMultiplier,
                Active = that.Active

            };
        }

        public static void FromDto(this IBenchmarkYieldSetProperties that, IBenchmarkYieldSetProperties dto, bool includeId = false)
        {
            that.DateFrom = dto.DateFrom;
            that.DateTo = dto.DateTo;
            that.Region = dto.Region;
            that.Description = dto.Description;
            that.PredictionMultiplier = dto.PredictionMultiplier;
            that.Active = dto.Active;


            // By default the id is left untouched, so the target keeps its own identity while
            // taking the other fields.
            if (includeId)
            {
                that.BenchmarkYieldSetId = dto.BenchmarkYieldSetId;
            }
        }
    }
}
