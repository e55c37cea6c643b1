/*
 * Looks up a farm's stored summary chart images and tells whether one can be shown. The IFarm
 * extensions each pass a fixed image name and chart type, with the crop year, to
 * GetIFarmSummaryImage, or to GetIFarmSummaryImagesByType for the per-crop variety charts. The
 * IFarmSummaryImage extensions then check that an image and its file reference are stored, and
 * resolve the file's path on disk. Obj_FarmSummaryImage_V1 is the JSON-serialized sync record for
 * one such image, keyed by its id.
 */
using System;
using System.Collections.Generic;
using Newtonsoft.Json;
using NLog.Layouts;
using CropRecordsPCL.Sync;
using Microsoft.ML.Data;

namespace CropRecordsPCL.Models.YieldPotentialProgram.FarmSummaryImage
{
    /// <summary>
    /// This is a class to select the image that has been rendered and saved for the map interface
    /// </summary>

    public static class IFarmSummaryImagesManager
    {
        /// <summary>
        /// Gives "" rather than null when there is no file reference or the reference is not
        /// stored; only after both checks pass is GetPathOnDisk asked for the path.
        /// </summary>
        public static string GetImagePathFromFarmSummaryImage(this IFarmSummaryImage farmSummaryImage)
        {
            IFileReference ifileReference = farmSummaryImage.SummaryImageFileReference;

            if (ifileReference == null || !ifileReference.ExistsInDatabase) return "";

            return ifileReference.GetPathOnDisk();
        }

        /// <summary>
        /// Three checks in order: the image record is stored, its file reference is present and
        /// stored, and the reference id is not empty. A missing record returns false before the
        /// reference is read.
        /// </summary>
        public static bool Exists(this IFarmSummaryImage farmSummaryImage)
        {
            if (!farmSummaryImage.ExistsInDatabase) return false;

            IFileReference SummaryImageFileReference = farmSummaryImage.SummaryImageFileReference; 

            if (SummaryImageFileReference == null ||  !SummaryImageFileReference.ExistsInDatabase || SummaryImageFileReference.FileReferenceID == Guid.Empty) { return false; }

            return true;
        }

        /// <summary>
        /// Each lookup below hands its two strings to GetIFarmSummaryImage as they stand, so
        /// editing a name or chart type asks for a different stored image. Several lookups share a
        /// chart type and differ only by name.
        /// </summary>
        public static IFarmSummaryImage AcresByZone(this IFarm farm, int cropYear)
        {
            return farm.GetIFarmSummaryImage("AcresByZone", "PackedBubbleChart", cropYear);
        }

        public static IFarmSummaryImage AcresByCrop(this IFarm farm, int cropYear)
        {
            return farm.GetIFarmSummaryImage("AcresByCrop", "PackedBubbleChart", cropYear);
        }

        public static IFarmSummaryImage AverageYieldVsYieldGoal(this IFarm farm, int cropYear)
        {
            return farm.GetIFarmSummaryImage("AverageYieldVsYieldGoal", "ActualYieldVsYeilGoalChart", cropYear);
        }

        public static IFarmSummaryImage AverageYieldByField(this IFarm farm, int cropYear)
        {
            return farm.GetIFarmSummaryImage("AvereageYieldByField", "ActualVsTargetByMetricChart", cropYear);
        }

        public static IFarmSummaryImage AverageProfitByCrop(this IFarm farm, int cropYear)
        {
            return farm.GetIFarmSummaryImage("AverageProfitByCrop", "ActualVsTargetByMetricChart", cropYear);
        }

        public static IFarmSummaryImage AverageProfitByZone(this IFarm farm, int cropYear)
        {
            return farm.GetIFarmSummaryImage("AverageProfitByZone", "ActualVsTargetByMetricChart", cropYear);
        }

        /**
        *   Soil Analysis
        **/

        public static IFarmSummaryImage NBoxPlot(this IFarm farm, int cropYear)
        {
            // The name passed is "NLbsAc", not the method's own name. The other box plots likewise
            // each pass their own key, such as "KPPM" or "SalEc", all with the chart type
            // BoxPlotChart.
            return farm.GetIFarmSummaryImage("NLbsAc", "BoxPlotChart", cropYear);
        }

        public static IFarmSummaryImage PBoxPlot(this IFarm farm, int cropYear)
        {
            return farm.GetIFarmSummaryImage("PBoxPlot", "BoxPlotChart", cropYear);
        }

        public static IFarmSummaryImage KBoxPlot(this IFarm farm, int cropYear)
        {
            return farm.GetIFarmSummaryImage("KPPM", "BoxPlotChart", cropYear);
        }


        public static IFarmSummaryImage SBoxPlot(this IFarm farm, int cropYear)
        {
            return farm.GetIFarmSummaryImage("SLbsAc", "BoxPlotChart", cropYear);
        }

        public static IFarmSummaryImage ZnBoxPlot(this IFarm farm, int cropYear)
        {
            return farm.GetIFarmSummaryImage("ZnPPM", "BoxPlotChart", cropYear);
        }

        public static IFarmSummaryImage CuBoxPlot(this IFarm farm, int cropYear)
        {
            return farm.GetIFarmSummaryImage("CuPPM", "BoxPlotChart", cropYear);
        }

        public static IFarmSummaryImage OmBoxPlot(this IFarm farm, int cropYear)
        {
            return farm.GetIFarmSummaryImage("OmPerecent", "BoxPlotChart", cropYear);
        }

        public static IFarmSummaryImage pHBoxPlot(this IFarm farm, int cropYear)
        {
            return farm.GetIFarmSummaryImage("pH", "BoxPlotChart", cropYear);
        }

        public static IFarmSummaryImage SalEcBoxPlot(this IFarm farm, int cropYear)
        {
            return farm.GetIFarmSummaryImage("SalEc", "BoxPlotChart", cropYear);
        }

        /// <summary>
        /// The crop name itself is the image name, so each crop has its own chart under the chart
        /// type YieldByVarietyChart.
        /// </summary>
        public static IFarmSummaryImage CropYieldByVariety(this IFarm farm, string cropName, int cropYear)
        {
            return farm.GetIFarmSummaryImage(cropName, "YieldByVarietyChart", cropYear);
        }

        /// <summary>
        /// Fetches by chart type alone, so it returns the variety charts of every crop for the year
        /// at once.
        /// </summary>
        public static List<IFarmSummaryImage> CropYieldByVarietyImages(this IFarm farm, int cropYear)
        {
            return farm.GetIFarmSummaryImagesByType("YieldByVarietyChart", cropYear);
        }

        public static IFarmSummaryImage YieldDistributionByZoneAllYears(this IFarm farm, int cropYear)
        {
            return farm.GetIFarmSummaryImage("YieldDistributionByZoneAllYears", "YieldDistributionByZoneChart", cropYear);
        }

        public static IFarmSummaryImage YieldDistributionByZoneSelectedYear(this IFarm farm, int cropYear)
        {
            return farm.GetIFarmSummaryImage("YieldDistributionByZoneSelectedYear", "YieldDistributionByZoneChart", cropYear);
        }

    }

    public class Obj_FarmSummaryImage_V1: ISyncObject
    {
        /// <summary>
        /// RowID is another name for FarmSummaryImageId: the getter and setter go straight to it,
        /// so setting either one changes both.
        /// </summary>
        public Guid RowID 
        {
            get
            {
                return FarmSummaryImageId;
            }
            set
            {
                FarmSummaryImageId = value;
            }
        }

        /// <summary>
        /// Defaults to Guid.Empty until an id is assigned; the other id fields below start the same
        /// way.
        /// </summary>
        [JsonProperty]
        public Guid FarmSummaryImageId { get; set; } = Guid.Empty;

        [JsonProperty]
        public Guid FarmId { get; set; } = Guid.Empty;

        [JsonProperty]
        public int CropYear { get; set; }

        [JsonProperty]
        public string SummaryImageType { get; set; } = "";

        [JsonProperty]
        public bool ShowOnReport { get; set; }

        [JsonProperty]
        public string SummaryImageName { get; set; } = "";

        [JsonProperty]
        public string SourceDataHash { get; set; } = "";
        [JsonProperty]
        public string SourceDataHashMethod { get; set; } = "";

        [JsonProperty]
        public Guid SummaryImageFileReferenceId { get; set; } = Guid.Empty;

        /// <summary>
        /// Stamped with the UTC time when the object is constructed; a serialized value, when read
        /// back, replaces it.
        /// </summary>
        [JsonProperty]
        public long ImageDateTicks { get; set; } = DateTime.UtcNow.Ticks;

        [JsonProperty]
        public string Description { get; set; } = "";
    }
}
