using System;
using System.Collections.Generic;
using System.Linq;
using CropRecordsPCL.Models;
using System.IO;
using CropRecordsPCL.Helper;
using System.Globalization;
using SkiaSharp;

namespace CropRecordsPCL.Reports
{
    /// <summary>
    /// Provides functionality to load and process stewardship report data.
    /// Builds field and crop summaries by nutrient qualification, logos and qualification level labels.
    /// </summary>
    [SRDISingleton]
    public class StewardshipReport_Loader
    {
        ITempDirectoryPaths itdp;
        ReportsHelper reportsHelper;

        /// <summary>
        /// Initializes a new instance of the StewardshipReport_Loader class with temporary directory paths and reports helper.
        /// </summary>
        /// <param name="tempDirectoryPaths">Interface providing temporary directory paths for report generation</param>
        /// <param name="reportsHelper">Helper service for report-related operations and image processing</param>
        /// <remarks>
        /// The constructor initializes the loader with required dependencies for temporary file storage and report helper utilities.
        /// </remarks>
        /// <example>
        /// var loader = new StewardshipReport_Loader(tempDirectoryPaths, reportsHelper);
        /// </example>
        public StewardshipReport_Loader(ITempDirectoryPaths tempDirectoryPaths, ReportsHelper reportsHelper)
        {
            itdp = tempDirectoryPaths;
            this.reportsHelper = reportsHelper;
        }

        /// <summary>
        /// Loads and processes stewardship report data into a StewardshipReportXML object for report generation.
        /// Coordinates data consolidation, logo loading and label image creation for farm nutrient management reporting.
        /// </summary>
        /// <param name="stewardshipReportCropPlantings">List of crop plantings with stewardship qualifications and nutrient requirements</param>
        /// <param name="nitrogenFarmGraphImagePath">File path to nitrogen yield farm graph image</param>
        /// <param name="phosphateFarmGraphImagePath">File path to phosphate yield farm graph image</param>
        /// <param name="nitrogenCropGraphImagePath">File path to nitrogen yield crop graph image</param>
        /// <param name="phosphateCropGraphImagePath">File path to phosphate yield crop graph image</param>
        /// <param name="farmName">Name of the farm</param>
        /// <param name="selectedYear">Year for report data</param>
        /// <param name="userName">User name preparing the report</param>
        /// <param name="consultantTitle">Consultant title information</param>
        /// <param name="comments">Additional comments to include in the report</param>
        /// <param name="useCropGroup">Whether to use crop groups instead of individual crops for summaries</param>
        /// <returns>StewardshipReportXML object configured for report generation</returns>
        /// <remarks>
        /// This method consolidates data from multiple sources, sets the supplied graph image paths, creates qualification label images,
        /// and prepares all necessary components for stewardship report output.
        /// Requires non-null cropPlantings input and produces initialized report object.
        /// </remarks>
        public StewardshipReportXML LoadReport(List<StewardshipCropPlanting> stewardshipReportCropPlantings, string nitrogenFarmGraphImagePath, string phosphateFarmGraphImagePath,
            string nitrogenCropGraphImagePath, string phosphateCropGraphImagePath, string farmName, int selectedYear, string userName, string consultantTitle, string comments, bool useCropGroup)
        {
            // Summaries are built first on a new report object, so totals from an earlier call
            // cannot carry over.
            StewardshipReportXML stewardshipReportXML = new StewardshipReportXML();

            // UpdateFieldSummary resets and fills the farm totals. UpdateCropSummary only builds
            // rows, so the reset inside the field summary does not clear them.
            UpdateFieldSummary(stewardshipReportXML, stewardshipReportCropPlantings, useCropGroup);
            UpdateCropSummary(stewardshipReportXML, stewardshipReportCropPlantings, useCropGroup);

            stewardshipReportXML.NitrogenFarmGraphImagePath = nitrogenFarmGraphImagePath;
            stewardshipReportXML.PhosphateFarmGraphImagePath = phosphateFarmGraphImagePath;
            stewardshipReportXML.NitrogenCropGraphImagePath = nitrogenCropGraphImagePath;
            stewardshipReportXML.PhosphateCropGraphImagePath = phosphateCropGraphImagePath;
            //Administrative
            stewardshipReportXML.TempDirectoryPaths = itdp;
            stewardshipReportXML.FarmName = farmName;
            // The prefix is added even when userName is empty, so the label is always present.
            stewardshipReportXML.PreparedByText = "Prepared by: " + userName;
            stewardshipReportXML.SelectedYear = selectedYear.ToString();
            // The date uses a fixed day/month/year pattern, which does not depend on the user's
            // regional date order.
            stewardshipReportXML.DateToday = $"Date: {DateTime.Today:dd/MM/yyyy}";
            stewardshipReportXML.ConsultantTitleText = consultantTitle;

            // Logo paths are written to temporary files at the time of this call. They must exist
            // when the report is rendered.
            LoadLogo(stewardshipReportXML);

            // All four qualification labels are regenerated on every load, and their paths are
            // stored on the report.
            LoadVerticalText(stewardshipReportXML);

            // comments must not be null, because Split is called on it directly.
            stewardshipReportXML.Comments = comments.Split(new string[] { "\r\n", "\r", "\n" },
                StringSplitOptions.None);

            // This result is what the report keeps. Each non-empty line gets a bullet, and empty
            // lines stay as blank entries.
            stewardshipReportXML.Comments = AddBulletPoints(comments);

            return stewardshipReportXML;
        }

        /// <summary>
        /// Generates vertical text images for qualification levels for stewardship reporting.
        /// Creates Not Qualified, Basic, Intermediate, and Advanced labels.
        /// </summary>
        /// <param name="reportXml">Target StewardshipReportXML object to receive generated vertical text images for qualification level display</param>
        /// <remarks>
        /// All four labels use black text on a white background, text size 61, padding 45 above and below and 15 at the sides, and are rotated sideways.
        /// Sets RotatedNotQualifiedImagePath, RotatedBasicImagePath, RotatedIntermediateImagePath, and RotatedAdvancedImagePath properties on the provided XML object with the generated image file paths.
        /// </remarks>
        private void LoadVerticalText(StewardshipReportXML reportXml)
        {
            // Generate Not Qualified image with specific colors and dimensions
            reportXml.RotatedNotQualifiedImagePath = reportsHelper.GenerateImage(
                text: "Not Qualified",
                fontSize: 61f,
                backgroundColor: SKColors.White,        // White background
                fontColor: SKColors.Black,               // Black text
                paddingLeft: 15,
                paddingRight: 15,
                paddingTop: 45,
                paddingBottom: 45,
                isBold: false);

            // Generate Basic image with specific colors
            reportXml.RotatedBasicImagePath = reportsHelper.GenerateImage(
                text: "Basic",
                fontSize: 61f,
                backgroundColor: SKColors.White,        // White background  
                fontColor: SKColors.Black,               // Black text
                paddingLeft: 15,
                paddingRight: 15,
                paddingTop: 45,
                paddingBottom: 45,
                isBold: false);

            // Generate Intermediate image with specific colors
            reportXml.RotatedIntermediateImagePath = reportsHelper.GenerateImage(
                text: "Intermediate",
                fontSize: 61f,
                backgroundColor: SKColors.White,        // White background
                fontColor: SKColors.Black,               // Black text
                paddingLeft: 15,
                paddingRight: 15,
                paddingTop: 45,
                paddingBottom: 45,
                isBold: false
            );

            // Generate Advanced image with specific colors
            reportXml.RotatedAdvancedImagePath = reportsHelper.GenerateImage(
                text: "Advanced",
                fontSize: 61f,
                backgroundColor: SKColors.White,        // White background
                fontColor: SKColors.Black,               // Black text
                paddingLeft: 15,
                paddingRight: 15,
                paddingTop: 45,
                paddingBottom: 45,
                isBold: false
            );
        }

        /// <summary>
        /// Loads and resizes logo images to FOP format dimensions for PDF report generation.
        /// Copies logo images to temporary directory and converts file paths to web-compatible forward slash format.
        /// </summary>
        /// <param name="report">StewardshipReportXML object to receive logo image paths</param>
        /// <remarks>
        /// Method processes both small logo and title logo images, ensuring they meet FOP requirements for 210x210 pixel size at 96 DPI. 
        /// File paths are converted from backslashes to forward slashes for web compatibility. 
        /// Requires non-null report instance and assumes embedded resources are available in the assembly.
        /// </remarks>
        private void LoadLogo(StewardshipReportXML report)
        {
            // Both logos are copied into the system temp folder, not into the report's own
            // temporary directory paths.
            string tempPath = Path.GetTempPath();

            // Both logos are sized for 210 by 210 pixels at 96 DPI and cropped to fit, so
            // differing source shapes end up the same size on the page.
            report.WelsaRexLogoSource = ResourceHelper2.CopyEmbeddedResourceToTemporaryFileResized(tempPath, "SWATiconSmall.jpg", ReportsHelper.getFOPImageSize(210, 210, 96), CRImageResizeMode.Crop);
            report.TitleWelsaRexLogoSource = ResourceHelper2.CopyEmbeddedResourceToTemporaryFileResized(tempPath, "JalmeDorLogo2021_1024x1024.png", ReportsHelper.getFOPImageSize(210, 210, 96), CRImageResizeMode.Crop);

            // The path is converted only when the copy produced a real file. Otherwise the
            // returned value is kept as it is.
            if (File.Exists(report.WelsaRexLogoSource))
            {

                // Forward slashes keep the path usable by the page renderer on any platform.
                report.WelsaRexLogoSource = report.WelsaRexLogoSource.Replace("\\", "/");
            }

            if (File.Exists(report.TitleWelsaRexLogoSource))
            {

                report.TitleWelsaRexLogoSource = report.TitleWelsaRexLogoSource.Replace("\\", "/");
            }
        }

        /// <summary>
        /// Processes crop planting data to update field summary rows, total acreage calculations, and nutrient qualification totals.
        /// Transforms crop planting information into formatted field summary rows and accumulates qualification statistics.
        /// </summary>
        /// <param name="report">Target report object to update with field summary data and calculated totals</param>
        /// <param name="cropPlantingsAndQualifications">Collection of crop planting records with qualification levels to process</param>
        /// <param name="useCropGroup">Whether to use crop groups instead of individual crop names in summaries</param>
        /// <remarks>
        /// This method processes all crop planting records to create field summary rows and accumulate qualification statistics. 
        /// Resets existing totals before calculation begins.
        /// Generates formatted acreage strings using invariant culture, transforms crop data to field summary rows, updates total acreage, 
        /// and accumulates nitrogen and phosphate qualification counts by acreage.
        /// Returns after resetting the totals when cropPlantingsAndQualifications is null.
        /// </remarks>
        public void UpdateFieldSummary(StewardshipReportXML report, List<StewardshipCropPlanting> cropPlantingsAndQualifications, bool useCropGroup)
        {
            // Totals are cleared before the null check, so a null planting list still leaves every
            // total at zero and SetTotals is not reached, which leaves the formatted total strings
            // as they were.
            ResetTotals(report);

            // Invariant culture keeps the decimal point a period whatever the machine's locale, so
            // 12.5 acres is written "12.5" and never "12,5" in the report data.
            CultureInfo format = CultureInfo.InvariantCulture;

            List<StewardshipReportFieldSummaryRow> StewardshipReportFieldSummaryRows = new List<StewardshipReportFieldSummaryRow>();

            // A null list returns early with zero totals. FieldSummaryRows is not assigned on this
            // path, and UpdateCropSummary, which LoadReport calls next, groups the same list
            // without a null check.
            if (cropPlantingsAndQualifications == null)
            {
                return;
            }

            // One row is produced per planting, in input order. Plantings in the same field are
            // not merged, so a field can appear on several rows.
            foreach (StewardshipCropPlanting cropPlanting in cropPlantingsAndQualifications)
            {
                StewardshipReportFieldSummaryRows.Add(new StewardshipReportFieldSummaryRow()
                {
                    Field = cropPlanting.FieldName,
                    Acres = cropPlanting.Acres.ToString(format),
                    Crop = useCropGroup ? cropPlanting.DistinctCropGroups :  cropPlanting.DistinctCrops,
                    CropPlantingId = cropPlanting.CropPlantingId,
                    NitrogenQualification = cropPlanting.NitrogenQualification,
                    PhosphateQualification = cropPlanting.PhosphateQualification,
                });

                // The overall total and the per-level totals below both add the exact acreage.
                report.TotalAcresDouble += cropPlanting.Acres;

                // For example, plantings of 10.7 and 5.6 acres at one level add 16.3 to that
                // level's total, as to TotalAcresDouble, and both are shown as "16".
                UpdateTotals(report, cropPlanting.NitrogenQualification, cropPlanting.PhosphateQualification, cropPlanting.Acres);
            }
            // Formatting runs once, after every planting has been added, so the strings reflect
            // the complete totals.
            SetTotals(report);

            // The rows are copied into a new list, so later changes to the local list do not reach
            // the report.
            report.FieldSummaryRows = new List<StewardshipReportFieldSummaryRow>(StewardshipReportFieldSummaryRows);
        }


        /// <summary>
        /// Calculates nutrient qualification totals for stewardship reporting by aggregating acreage across qualification levels.
        /// Accumulates acreage totals for nitrogen and phosphate qualifications including Not Qualified, Basic, Intermediate, and Advanced categories.
        /// </summary>
        /// <param name="report">Target report object containing qualification total fields</param>
        /// <param name="nitrogenQualification">Nitrogen qualification level for the current planting</param>
        /// <param name="phosphateQualification">Phosphate qualification level for the current planting</param>
        /// <param name="acres">Acreage amount to add to qualification totals</param>
        /// <remarks>
        /// This method accumulates acreage-based nutrient qualification totals for both nitrogen and phosphate level based on the qualification level received. 
        /// Updates the appropriate total field (NotQualified, Basic, Intermediate, Advanced) by adding the acreage to the existing total.
        /// </remarks>
        private void UpdateTotals(StewardshipReportXML report, StewardshipQualification nitrogenQualification, StewardshipQualification phosphateQualification, double acres)
        {
            // Each qualification is counted in exactly one nitrogen bucket and one phosphate
            // bucket. A value outside the four listed cases matches no case and adds nothing. Such
            // a planting is still counted in TotalAcres, so the four level totals may not add up
            // to it.
            switch (nitrogenQualification)
            {
                case StewardshipQualification.NotQualified:
                    report.NitrogenNotQualifiedAcresTotal += acres;
                    break;
                case StewardshipQualification.Basic:
                    report.NitrogenBasicAcresTotal += acres;
                    break;
                case StewardshipQualification.Intermediate:
                    report.NitrogenIntermediateAcresTotal += acres;
                    break;
                case StewardshipQualification.Advanced:
                    report.NitrogenAdvancedAcresTotal += acres;
                    break;
            }
            switch (phosphateQualification)
            {
                case StewardshipQualification.NotQualified:
                    report.PhosphateNotQualifiedAcresTotal += acres;
                    break;
                case StewardshipQualification.Basic:
                    report.PhosphateBasicAcresTotal += acres;
                    break;
                case StewardshipQualification.Intermediate:
                    report.PhosphateIntermediateAcresTotal += acres;
                    break;
                case StewardshipQualification.Advanced:
                    report.PhosphateAdvancedAcresTotal += acres;
                    break;
            }
        }

        /// <summary>
        /// Transfers nutrient qualification acreage totals from stored totals to formatted string properties for report output.
        /// Converts the total acreage to an integer and assigns the formatted strings to their corresponding report properties for display.
        /// </summary>
        /// <param name="report">Target report object containing stored acreage totals and receptor properties for formatted strings</param>
        /// <remarks>
        /// Method sets the formatted strings on each associated property of the report so the value can be displayed. 
        /// Converts totals to integer strings without decimal formatting.
        /// </remarks>
        private void SetTotals(StewardshipReportXML report)
        {
            // Convert.ToInt32 rounds to the nearest whole number, with halves going to the even
            // neighbour. For example, 16.5 becomes "16" and 17.5 becomes "18". The level totals
            // are rounded the same way.
            report.TotalAcres = Convert.ToInt32(report.TotalAcresDouble).ToString();

            // The rounded level totals are integers, so the strings carry no decimal part and use
            // no culture-specific separators.
            report.NitrogenNotQualifiedAcres = Convert.ToInt32(report.NitrogenNotQualifiedAcresTotal).ToString();
            report.NitrogenBasicAcres = Convert.ToInt32(report.NitrogenBasicAcresTotal).ToString();
            report.NitrogenIntermediateAcres = Convert.ToInt32(report.NitrogenIntermediateAcresTotal).ToString();
            report.NitrogenAdvancedAcres = Convert.ToInt32(report.NitrogenAdvancedAcresTotal).ToString();

            report.PhosphateNotQualifiedAcres = Convert.ToInt32(report.PhosphateNotQualifiedAcresTotal).ToString();
            report.PhosphateBasicAcres = Convert.ToInt32(report.PhosphateBasicAcresTotal).ToString();
            report.PhosphateIntermediateAcres = Convert.ToInt32(report.PhosphateIntermediateAcresTotal).ToString();
            report.PhosphateAdvancedAcres = Convert.ToInt32(report.PhosphateAdvancedAcresTotal).ToString();
        }

        /// <summary>
        /// Resets all nitrogen and phosphate qualification acreage totals to zero in preparation for new calculations.
        /// Initializes total acreage fields and all nutrient qualification category totals including Not Qualified, Basic, Intermediate, and Advanced levels.
        /// </summary>
        /// <param name="report">Target report object containing total acreage fields to reset</param>
        /// <remarks>
        /// Method sets TotalAcresDouble and all nutrient qualification total fields to zero to ensure clean state. 
        /// Requires non-null report instance and prepares the report state for new total acreage calculations.
        /// </remarks>
        private void ResetTotals(StewardshipReportXML report)
        {
            // This must run before any accumulation, because UpdateTotals and the acreage loop
            // only ever add to these fields.
            report.TotalAcresDouble = 0;

            report.NitrogenNotQualifiedAcresTotal = 0;
            report.NitrogenBasicAcresTotal = 0;
            report.NitrogenIntermediateAcresTotal = 0;
            report.NitrogenAdvancedAcresTotal = 0;

            report.PhosphateNotQualifiedAcresTotal = 0;
            report.PhosphateBasicAcresTotal = 0;
            report.PhosphateIntermediateAcresTotal = 0;
            report.PhosphateAdvancedAcresTotal = 0;

        }

        /// <summary>
        /// Processes crop planting data to create crop summary rows grouped by crop type, calculating total acreage and qualification-specific acreage for both nitrogen and phosphate nutrients.
        /// </summary>
        /// <param name="report">Target report object to update with crop summary data</param>
        /// <param name="cropPlantingsAndQualifications">Collection of crop planting records with qualification levels</param>
        /// <param name="useCropGroup">Whether to use crop groups instead of individual crop names for grouping</param>
        /// <remarks>
        /// Method groups crop plantings by crop type (or crop group when requested), calculates total acreage sums, and then filters by nitrogen and phosphate qualification levels to calculate area totals. 
        /// Each group gets formatted with invariant culture for numeric values.
        /// Requires non-null input collections and produces formatted summary strings for all qualification categories.
        /// </remarks>
        public void UpdateCropSummary(StewardshipReportXML report, List<StewardshipCropPlanting> cropPlantingsAndQualifications, bool useCropGroup)
        {
            List<StewardshipReportCropSummaryRow> StewardshipReportCropSummaryRow = new List<StewardshipReportCropSummaryRow>();
            CultureInfo format = CultureInfo.InvariantCulture;

            // The grouping key must match the crop text in UpdateFieldSummary. Plantings with the
            // same key string are merged into one row. The list must not be null, because GroupBy
            // throws on a null source.
            var cropGroups = useCropGroup
                ? cropPlantingsAndQualifications.GroupBy(x => x.DistinctCropGroups).ToList()
                : cropPlantingsAndQualifications.GroupBy(x => x.DistinctCrops).ToList();

            foreach (var g in cropGroups)
            {

                // One row is produced per distinct key, in the order each key is first seen. A
                // group's total includes all its acres, even those whose qualification matches
                // none of the four levels.
                StewardshipReportCropSummaryRow.Add(new StewardshipReportCropSummaryRow()
                {
                    Crop = g.Key,
                    TotalAcres = g.Sum(x => x.Acres).ToString(format),

                    NitrogenNotQualifiedArea = g.Where(x => x.NitrogenQualification == StewardshipQualification.NotQualified).Sum(x => x.Acres).ToString(format),
                    NitrogenBasicArea = g.Where(x => x.NitrogenQualification == StewardshipQualification.Basic).Sum(x => x.Acres).ToString(format),
                    NitrogenIntermediateArea = g.Where(x => x.NitrogenQualification == StewardshipQualification.Intermediate).Sum(x => x.Acres).ToString(format),
                    NitrogenAdvancedArea = g.Where(x => x.NitrogenQualification == StewardshipQualification.Advanced).Sum(x => x.Acres).ToString(format),

                    PhosphateNotQualifiedArea = g.Where(x => x.PhosphateQualification == StewardshipQualification.NotQualified).Sum(x => x.Acres).ToString(format),
                    PhosphateBasicArea = g.Where(x => x.PhosphateQualification == StewardshipQualification.Basic).Sum(x => x.Acres).ToString(format),
                    PhosphateIntermediateArea = g.Where(x => x.PhosphateQualification == StewardshipQualification.Intermediate).Sum(x => x.Acres).ToString(format),
                    PhosphateAdvancedArea = g.Where(x => x.PhosphateQualification == StewardshipQualification.Advanced).Sum(x => x.Acres).ToString(format)

                });
            }

            // The rows are copied into a new list, the same way the field summary rows are.
            report.CropSummaryRows = new List<StewardshipReportCropSummaryRow>(StewardshipReportCropSummaryRow);
        }

        /// <summary>
        /// Splits the text on Windows, old Mac and Unix line endings. The two-character CRLF comes
        /// first so it is not split into two line breaks.
        /// </summary>
        private string[] AddBulletPoints(string input)
        {
            // Split by any newline (covers \r\n, \n, and \r)
            string[] lines = input.Split(new[] { "\r\n", "\r", "\n" }, StringSplitOptions.None);

            // Blank lines are kept without a bullet, so the paragraph spacing from the input
            // survives. An empty input gives one empty entry.
            for (int i = 0; i < lines.Length; i++)
            {
                if (!string.IsNullOrEmpty(lines[i]))
                {
                    lines[i] = "• " + lines[i];
                }
            }
            return lines;
        }
    }
}
