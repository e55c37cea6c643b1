/*
 * Holds the data for one report. Every summary figure is a preformatted string, so formatting
 * happens before the model is filled. Each chart entry pairs a detection type with its chart
 * image, KMZ image and legend paths, per-zone statistics and label text. The report also carries
 * the chosen SWAT zone map.
 */
using CropRecordsPCL.ElnoRex;
using CropRecordsPCL.Sync;

namespace CropRecordsPCL.Models.ElnoRex
{
    public class ElnoRexReportItemsModel
    {
        public string? FarmName { get; set; }
        public string? FieldName { get; set; }
        public string? OperationDate { get; set; }
        public string? FieldAcres { get; set; }
        public string? FieldCrop { get; set; }
        public string? TotalImages { get; set; }
        public string? CropVariability { get; set; }
        public string? AverageCropCover { get; set; }
        public string? AverageWeedCover { get; set; }
        public string? AveragePlantSpacing { get; set; }
        public string? AveragePlantPopulation { get; set; }
        public string? HeaderImagePath { get; set; }
        public string? PieChartImagePath { get; set; }
        public string? Notes { get; set; }
        /// <summary>
        /// Marked non-null with null!, but nothing assigns it here, so the builder must set it
        /// before the report is read.
        /// </summary>
        public ServerSync_ElnoRex_Map_V1 SelectedSwatMap { get; set; } = null!;
        /// <summary>
        /// Also starts as null, so iterating before assignment throws.
        /// </summary>
        public List<ElnoRexReportChartAndImageModel> Charts { get; set; } = null!;
    }

    public class ElnoRexReportChartAndImageModel
    {
        public string? DetectionType { get; set; } 
        public string? ChartImagePath { get; set; }
        public string? KmzImagePath { get; set; }        
        public string? KmzLegendPath { get; set; }        
        public List<ZoneStatistics> ZoneStatistics { get; set; } = null!;
        /// <summary>
        /// Must be assigned before labels are read, like ZoneStatistics.
        /// </summary>
        public ChartMetaData ChartLabels { get; set; } = null!;
    }

    public class ChartMetaData
    {
        public string? CoverageImageTitle { get; set; }
        public string? ChartRowTitle { get; set; }
        public string? ChartTitle { get; set; }
        public string? VerticalAxisLabel { get; set; }
        public string? HorizontalAxisLabel { get; set; }
    }    
}
