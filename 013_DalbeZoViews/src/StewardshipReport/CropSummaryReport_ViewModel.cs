/*
 * Builds the crop summary of the stewardship report from the plantings of one year. Initalize sets
 * the farm name and Update does the rest. Update groups the plantings by crop or crop-group text
 * and makes one row per group, with each area summed in acres and formatted with the invariant
 * culture. It then draws a doughnut chart of the whole farm and a bar chart per crop, once for
 * nitrogen and once for phosphate. Each of the four charts is saved as a PNG under a unique name
 * in the temp directory, and the bound path properties are set to those files. SaveChart disposes
 * each bitmap after writing it.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Globalization;
using System.IO;
using System.Linq;
using CropRecordsPCL.Models;
using DalbeZo.Views.StewardshipReport.StewardshipReportCharts;
using SkiaSharp;

namespace DalbeZo.Views.StewardshipReport
{
    /// <summary>
    /// Crop-level summary of the stewardship report: one row per crop (or crop group) with the area
    /// at each nitrogen and phosphate level, and the farm doughnut and crop bar charts, saved as
    /// images that the screen shows and the printed report embeds.
    /// </summary>
    [CropRecordsPCL.SRDITransient]
    public class CropSummaryReport_ViewModel : ViewModelBase
    {
        /// <summary>
        /// The colour for each qualification level. The same map also goes to both graph classes.
        /// </summary>
        private static readonly Dictionary<StewardshipQualification, SKColor> QualificationColors = new()
        {
            { StewardshipQualification.NotQualified, new SKColor(0xC0, 0x39, 0x2B) },
            { StewardshipQualification.Basic, new SKColor(0xF4, 0xD0, 0x3F) },
            { StewardshipQualification.Intermediate, new SKColor(0x82, 0xC3, 0x4A) },
            { StewardshipQualification.Advanced, new SKColor(0x1E, 0x84, 0x49) },
        };
        /// <summary>
        /// This fixes the order from NotQualified to Advanced, both for doughnut entries and for
        /// each crop's bar segments.
        /// </summary>
        private static readonly StewardshipQualification[] Levels =
            { StewardshipQualification.NotQualified, StewardshipQualification.Basic, StewardshipQualification.Intermediate, StewardshipQualification.Advanced };

        /// <summary>
        /// Supplies the folder where the chart PNGs are written.
        /// </summary>
        private readonly ITempDirectoryPaths _tempDirectoryPaths;
        private string _farmName;
        private int _selectedYear;
        private ObservableCollection<CropSummaryReportRow_ViewModel> _cropSummaryRows = new();
        private string _nitrogenFarmChartImagePath;
        private string _phosphateFarmChartImagePath;
        private string _nitrogenCropChartImagePath;
        private string _phosphateCropChartImagePath;

        public CropSummaryReport_ViewModel(ITempDirectoryPaths tempDirectoryPaths)
        {
            _tempDirectoryPaths = tempDirectoryPaths;
        }

        public string FarmName { get => _farmName; set { _farmName = value; RaisePropertyChanged(nameof(FarmName)); } }
        public int SelectedYear { get => _selectedYear; set { _selectedYear = value; RaisePropertyChanged(nameof(SelectedYear)); } }
        public ObservableCollection<CropSummaryReportRow_ViewModel> CropSummaryRows { get => _cropSummaryRows; set { _cropSummaryRows = value; RaisePropertyChanged(nameof(CropSummaryRows)); } }
        public string NitrogenFarmChartImagePath { get => _nitrogenFarmChartImagePath; set { _nitrogenFarmChartImagePath = value; RaisePropertyChanged(nameof(NitrogenFarmChartImagePath)); } }
        public string PhosphateFarmChartImagePath { get => _phosphateFarmChartImagePath; set { _phosphateFarmChartImagePath = value; RaisePropertyChanged(nameof(PhosphateFarmChartImagePath)); } }
        public string NitrogenCropChartImagePath { get => _nitrogenCropChartImagePath; set { _nitrogenCropChartImagePath = value; RaisePropertyChanged(nameof(NitrogenCropChartImagePath)); } }
        public string PhosphateCropChartImagePath { get => _phosphateCropChartImagePath; set { _phosphateCropChartImagePath = value; RaisePropertyChanged(nameof(PhosphateCropChartImagePath)); } }

        public override Type WPFViewType()
        {
            return typeof(CropSummaryReport_View);
        }

        /// <summary>
        /// Only the farm name is set here. SelectedYear is set by the caller, and the rows and
        /// charts by Update.
        /// </summary>
        public void Initalize(IFarm farm)
        {
            FarmName = farm.FarmName;
        }

        /// <summary>
        /// Rebuilds the rows and redraws the four charts from the plantings of the selected year,
        /// grouped by crop text the same way as the printed crop summary.
        /// </summary>
        public void Update(List<StewardshipCropPlanting> cropPlantingsAndQualifications, bool useCropGroup)
        {
            var culture = CultureInfo.InvariantCulture;
            // The group key is the planting's DistinctCropGroups or DistinctCrops text, so
            // plantings with equal text share a row. GroupBy keeps the order in which each key
            // first appears.
            var cropGroups = cropPlantingsAndQualifications.GroupBy(x => useCropGroup ? x.DistinctCropGroups : x.DistinctCrops).ToList();

            // Sums the acres of the plantings at one level and formats them with "0.#". For
            // example, 12.34 and 0.5 acres give "12.8", and no matching planting gives "0".
            string Area(IEnumerable<StewardshipCropPlanting> plantings, Func<StewardshipCropPlanting, StewardshipQualification> level, StewardshipQualification value) =>
                plantings.Where(x => level(x) == value).Sum(x => x.Acres).ToString("0.#", culture);

            // A new collection is assigned so that a single property change notice refreshes the
            // whole grid.
            CropSummaryRows = new ObservableCollection<CropSummaryReportRow_ViewModel>(cropGroups.Select(g => new CropSummaryReportRow_ViewModel
            {
                Crop = g.Key,
                TotalAcres = g.Sum(x => x.Acres).ToString("0.#", culture),
                NitrogenNotQualifiedArea = Area(g, x => x.NitrogenQualification, StewardshipQualification.NotQualified),
                NitrogenBasicArea = Area(g, x => x.NitrogenQualification, StewardshipQualification.Basic),
                NitrogenIntermediateArea = Area(g, x => x.NitrogenQualification, StewardshipQualification.Intermediate),
                NitrogenAdvancedArea = Area(g, x => x.NitrogenQualification, StewardshipQualification.Advanced),
                PhosphateNotQualifiedArea = Area(g, x => x.PhosphateQualification, StewardshipQualification.NotQualified),
                PhosphateBasicArea = Area(g, x => x.PhosphateQualification, StewardshipQualification.Basic),
                PhosphateIntermediateArea = Area(g, x => x.PhosphateQualification, StewardshipQualification.Intermediate),
                PhosphateAdvancedArea = Area(g, x => x.PhosphateQualification, StewardshipQualification.Advanced),
            }));

            // The bar graph needs at least one bar, so a year without plantings has no charts.
            if (cropGroups.Count == 0)
            {
                NitrogenFarmChartImagePath = PhosphateFarmChartImagePath = NitrogenCropChartImagePath = PhosphateCropChartImagePath = null;
                return;
            }
            // Every chart file name includes a new GUID, so each Update writes four new PNGs and
            // the path properties move to them.
            NitrogenFarmChartImagePath = SaveChart(DrawFarmChart("Nitrogen", cropPlantingsAndQualifications, x => x.NitrogenQualification), "StewardshipNitrogenFarm");
            PhosphateFarmChartImagePath = SaveChart(DrawFarmChart("Phosphate", cropPlantingsAndQualifications, x => x.PhosphateQualification), "StewardshipPhosphateFarm");
            NitrogenCropChartImagePath = SaveChart(DrawCropChart("Nitrogen", cropGroups, x => x.NitrogenQualification), "StewardshipNitrogenCrop");
            PhosphateCropChartImagePath = SaveChart(DrawCropChart("Phosphate", cropGroups, x => x.PhosphateQualification), "StewardshipPhosphateCrop");
        }

        /// <summary>
        /// One entry per level is added, including levels with no acres. Acres are cast to float
        /// for the chart, and the drawing starts at -90 degrees with a ring 60 wide.
        /// </summary>
        private static SKBitmap DrawFarmChart(string title, List<StewardshipCropPlanting> plantings, Func<StewardshipCropPlanting, StewardshipQualification> level)
        {
            var settings = new StewardshipDoughnutChartSettings { Title = title, DoughnutWidth = 60, StartingAngle = -90, LeftMargin = 10, RightMargin = 10 };
            foreach (var qualification in Levels)
            {
                settings.Entries.Add(new StewardshipDoughnutChartDataEntry
                {
                    DataLabel = qualification.ToString(),
                    Value = (float)plantings.Where(x => level(x) == qualification).Sum(x => x.Acres),
                    Color = QualificationColors[qualification]
                });
            }
            return new StewardshipDoughnutGraph(settings, QualificationColors).DrawDoughnutChart();
        }

        /// <summary>
        /// One bar per crop group, each holding four values in Levels order with the matching
        /// colours.
        /// </summary>
        private static SKBitmap DrawCropChart(string title, List<IGrouping<string, StewardshipCropPlanting>> cropGroups, Func<StewardshipCropPlanting, StewardshipQualification> level)
        {
            var barData = new Dictionary<string, List<(float value, SKColor color)>>();
            foreach (var g in cropGroups)
            {
                // A null group key becomes the empty string, because Dictionary keys cannot be
                // null.
                barData[g.Key ?? string.Empty] = Levels.Select(q => ((float)g.Where(x => level(x) == q).Sum(x => x.Acres), QualificationColors[q])).ToList();
            }
            var settings = new StewardshipHorizontalBarGraphSettings { Title = title, BarData = barData };
            return new StewardShipHorizontalBarGraph(settings, QualificationColors).DrawBarGraph();
        }

        /// <summary>
        /// Takes ownership of the bitmap and disposes it once the PNG is written. The file name is
        /// the given prefix plus a new GUID, and the path is returned for binding.
        /// </summary>
        private string SaveChart(SKBitmap bitmap, string name)
        {
            string path = Path.Combine(_tempDirectoryPaths.TempDirectory.ToString(), $"{name}_{Guid.NewGuid()}.png");
            using (bitmap)
            using (var data = bitmap.Encode(SKEncodedImageFormat.Png, 100))
            using (var stream = File.OpenWrite(path))
            {
                // The encoded PNG bytes are copied into the file stream, and the stream is closed
                // when the using block ends.
                data.SaveTo(stream);
            }
            return path;
        }
    }
}
