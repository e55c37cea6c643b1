/*
 * Carries fertility plan data between layers. FertilityPlanDto holds a plan's fields, and the
 * extensions copy those fields to and from any IFertilityPlanProperties. GetCropDateRange turns
 * the plan's crop year into a calendar-year span, and FertilityPlanCollectionsDto groups a plan's
 * related planting, blend and fertilizer sets.
 */
using System;
using System.Collections.Generic;
using System.Security.Cryptography;
using CropRecordsPCL.Helper;

namespace CropRecordsPCL.Models
{
    /// <summary>
    /// Every property is marked required, so creating this record without setting all six
    /// collections in the initializer is a compile error.
    /// </summary>
    public record FertilityPlanCollectionsDto
    {
        public required IEnumerable<FertilityPlanCropPlantingBlendDto> FertilityPlanCropPlantingBlends { get; set; }
        public required IEnumerable<FertilityPlanBlendDto> FertilityPlanBlends { get; set; }
        public required IEnumerable<FertilityPlanCropPlantingDto> FertilityPlanCropPlantings { get; set; }
        public required IEnumerable<CropPlantingDto> CropPlantings { get; set; }
        public required IEnumerable<BlendDto> Blends { get; set; }
        public required IEnumerable<FertilizerDto> Fertilizers { get; set; }
    }

    public class FertilityPlanDto : IFertilityPlanProperties
    {
        public int CropYear { get; set; }
        public DateTime DateCreated { get; set; }
        public Guid FarmContactID { get; set; }
        public Guid FarmID { get; set; }
        public Guid FertilityPlanID { get; set; }
        public Guid PriceListID { get; set; }
        public string Description { get; set; } = string.Empty;
        public string FertilityPlanTitle { get; set; } = string.Empty;
    }

    public static class FertilityPlanExtensions
    {
        /// <summary>
        /// Copies all eight plan properties into a new FertilityPlanDto, including FertilityPlanID.
        /// </summary>
        public static FertilityPlanDto ToDto(this IFertilityPlanProperties that)
        {
            return new FertilityPlanDto()
            {
                FertilityPlanID = that.FertilityPlanID,
                CropYear = that.CropYear,
                DateCreated = that.DateCreated,
                Description = that.Description,
                FarmContactID = that.FarmContactID,
                FarmID = that.FarmID,
                FertilityPlanTitle = that.FertilityPlanTitle,
                PriceListID = that.PriceListID,
            };
        }

        public static void FromDto(this IFertilityPlanProperties that, IFertilityPlanProperties source, bool includeId = false)
        {
            that.CropYear = source.CropYear;
            that.DateCreated = source.DateCreated;
            that.Description = source.Description;
            that.FarmContactID = source.FarmContactID;
            that.FarmID = source.FarmID;
            that.FertilityPlanTitle = source.FertilityPlanTitle;
            that.PriceListID = source.PriceListID;

            // The ID is copied only when includeId is true, so by default the target keeps its own
            // identity and only its contents are overwritten.
            if (includeId)
            {
                that.FertilityPlanID = source.FertilityPlanID;
            }
        }

        /// <summary>
        /// Spans 1 January 00:00 to 31 December 23:59:59.999 of CropYear; for CropYear 2024 that is
        /// the whole of 2024. A CropYear outside 1 to 9999, including the default 0, makes the
        /// DateTime constructor throw ArgumentOutOfRangeException.
        /// </summary>
        public static DateRange GetCropDateRange(this IFertilityPlanProperties source)
        {
            return new DateRange()
            {
                StartDate = new DateTime(source.CropYear, 1, 1),
                EndDate = new DateTime(source.CropYear, 12, 31, 23, 59, 59, 999)
            };
        }
    }
}
