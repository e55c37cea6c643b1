/*
 * Fills a SWAT CAM assessment report object from prepared report data and per-zone crop
 * statistics. LoadElnoRexReport keeps the report and data in fields, then runs its steps in a
 * fixed order: header image, header values, charts, the five combined-zone rows and the overall
 * variability rating. The last step writes FieldCropCoverCVPercentRating again and replaces the
 * value LoadHeader copied from the data. Moving that step earlier would let the copied value win.
 */
using Microsoft.Extensions.DependencyInjection;
using System.Collections.Generic;
using CropRecordsPCL.GIS.MultiKMZExport;
using CropRecordsPCL.Models;
using CropRecordsPCL.Models.Reports.ElnoRex;
using CropRecordsPCL.Models.ElnoRex;
using CropRecordsPCL.Reports;
using CropRecordsPCL.ElnoRex;
using CropRecordsPCL.Sync;

namespace JalmeDor.Core.Reports.Services
{
    /// <summary>
    /// Copies SWAT CAM report data and zone statistics into a report object; call LoadElnoRexReport
    /// first, since every other step reads the fields it sets.
    /// </summary>
    [CropRecordsPCL.SRDITransient]
    public class ElnoRexReportLoaderService
    {
        private ITempDirectoryPaths _tempDirectoryPaths;
        private SkiaSharp.SKTypeface? _hemiHeadFont;
        private string? _tempFilePath;
        /// <summary>
        /// These are set by LoadElnoRexReport and read by each private instance step, and they stay
        /// null until that call.
        /// </summary>
        private ElnoRexReportXml? _report;
        private ElnoRexReportItemsModel? _reportData;

        public ElnoRexReportLoaderService(ITempDirectoryPaths tempDirectoryPaths)
        {
            _tempDirectoryPaths = tempDirectoryPaths;
        }

        /// <summary>
        /// cropStatistics needs at least eleven entries (index 0 plus zones 1 to 10) and
        /// zoneImagePaths needs at least five. The zone summary indexes both lists directly and
        /// throws ArgumentOutOfRangeException when they are shorter.
        /// </summary>
        public void LoadElnoRexReport(ElnoRexReportXml report, ServerSync_ElnoRex_Map_V1 selectedElnoRexMap, ElnoRexReportItemsModel reportData, List<string> zoneImagePaths, List<ZoneStatistics> cropStatistics)
        {
            _hemiHeadFont = LegendCreator.GetSKTypeface(@"CropRecordsPCL.Resources.Font.hemi head bd it.ttf");
            _tempFilePath = _tempDirectoryPaths.TempDirectoryDaily.ToString();

            _report = report;
            _reportData = reportData;

            LoadHeaderImage();
            LoadHeader();
            LoadChartsAndMaps();
            LoadSwatZoneSummary(report, zoneImagePaths, cropStatistics);
            CalculateOverallVariability(cropStatistics);
        }

        private void LoadHeaderImage()
        {
            _report.HeaderImagePath = _reportData.HeaderImagePath;
        }

        private void LoadHeader()
        {
            _report.TempDirectoryPaths = _tempDirectoryPaths;
            _report.ReportHeader.ReportTitle = "SWAT CAM Assessment Report";
            _report.FieldName = _reportData.FieldName;
            _report.FieldAcres = _reportData.FieldAcres;
            _report.FieldCrop = _reportData.FieldCrop;
            // Formats the date as full month name, slash, two-digit day, slash and four-digit year
            // in the current culture, and the subtitle below reuses this string.
            _report.ReportDate = _reportData.SelectedSwatMap.ActivityDateStart.ToString("MMMM/dd/yyyy");
            _report.ReportFieldSubTitle = $"{_reportData.FieldName} - {_report.ReportDate } - {_report.FieldCrop}";
            _report.FieldCropCoverPercent = _reportData.AverageCropCover;
            _report.FieldPlantSpacing = _reportData.AveragePlantSpacing;
            _report.FieldNumberOfImages = _reportData.TotalImages;
            _report.FieldWeedsCoverPercent = _reportData.AverageWeedCover;
            _report.FieldCropCoverCVPercentRating = _reportData.CropVariability;
            _report.PlantStandDensity = _reportData.AveragePlantPopulation;
            _report.Notes = _reportData.Notes;
            _report.FarmName = _reportData.FarmName;

        }

        private void LoadChartsAndMaps()
        {
			_report.ElnoRexReportChartAndImageList = _reportData.Charts;
		}

        private void CalculateOverallVariability(List<ZoneStatistics> cropStatistics)
        {
            // Each zone's coefficient of variation, 100 × SD / mean, is weighted by its image
            // count. For example, CV 10 over 30 images and CV 20 over 10 images give (300 + 200) /
            // 40 = 12.5. Index 0 is skipped and empty zones add nothing. If every zone is empty
            // the result is 0 / 0, which is NaN, and that value reaches the rating.
            var totalWeightedDeviationByCount = 0.0;
            var totalImages = 0.0;

            //skip zone 0 info
            for (int i = 1; i < cropStatistics.Count; i++)
            {
                var statistics = cropStatistics[i];
                if (statistics.ImageCount == 0)
                    continue;
                var deviation = 100.0 * statistics.StandardDeviation / statistics.Average;
                var zoneImageCount = (double)statistics.ImageCount;

                totalWeightedDeviationByCount += (deviation) * zoneImageCount;
                totalImages += zoneImageCount;
            }

            var averageCombinedVariability = totalWeightedDeviationByCount / totalImages;

            _report.FieldCropCoverCVPercentRating = ElnoRexReportCvRating.GetRating(averageCombinedVariability);
            _report.FieldCropCoverCVPercentColor = ElnoRexReportCvRating.GetRatingColor(averageCombinedVariability);

        }

        // Text for when zones have been combined.
        //but not zone 0.
        private static void LoadSwatZoneSummary(ElnoRexReportXml report, List<string> zoneImagePaths, List<ZoneStatistics> cropStatistics)
        {
            // Row colors are indexed by zone / 2, the same index used for zoneImagePaths.
            string[] colors = { "#EC3400", "#F16B00", "#F7A400", "#FCE000", "#FFFF00", "#B0E300", "#6EC700", "#52B800", "#239C00", "#008000" };

            //get stats for big table at start of report

            //get a row for combined zones i.e. Zone 1, Zone 2 (2 zones stdDev and mean )
            for (var zone = 0; zone < 10; zone += 2)
            {
                // zone steps through 0, 2, 4, 6 and 8, pairing statistics entries 1 and 2, 3 and
                // 4, and so on up to 9 and 10. For zone 4, the row uses entries 5 and 6, color
                // index 2 and image path index 2.
                var zoneStdDev = 100.0 * cropStatistics[zone + 1].StandardDeviation / (cropStatistics[zone + 1].Average);
                var otherZoneStdDev = 100.0 * cropStatistics[zone + 2].StandardDeviation / (cropStatistics[zone + 2].Average);

                // Plain mean of the two CVs, not weighted by image count as the overall figure is;
                // e.g. 12 and 18 give 15 regardless of counts. A zone with no images is left out.
                var combinedZoneStdDev = cropStatistics[zone + 1].ImageCount == 0 ? otherZoneStdDev : cropStatistics[zone + 2].ImageCount == 0 ? zoneStdDev : (zoneStdDev + otherZoneStdDev) / 2.0;

                var imageCountCombined = cropStatistics[zone + 1].ImageCount + cropStatistics[zone + 2].ImageCount;
            
                // TotalImages uses the N0 format, which groups digits by culture, so 1234 becomes
                // 1,234 in English. A null rating becomes an empty string.
                var rowData = new ElnoRexReportRowModel()
                {
                    ZoneName = $"Zone {cropStatistics[zone + 1].Zone} - {cropStatistics[zone + 2].Zone}",
                    TotalImages = imageCountCombined.ToString("N0"),
                    ZoneColor = colors[zone / 2],
                    
                    ImagePath = zoneImagePaths[zone / 2],
                    Variability = ElnoRexReportCvRating.GetRating(combinedZoneStdDev) ?? "",
                    VariabilityColor = ElnoRexReportCvRating.GetRatingColor(combinedZoneStdDev)
                };

                // Rows are appended, so each call adds five rows to whatever Zone1to10Data already
                // holds.
                report.Zone1to10Data.Add(rowData);
            }
        }

    }
}
