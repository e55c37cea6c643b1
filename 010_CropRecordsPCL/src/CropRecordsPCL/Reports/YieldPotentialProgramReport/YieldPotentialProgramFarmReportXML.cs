/*
 * Builds the farm-level yield potential program report. The loader first creates the temp
 * directory and extracts placeholder and logo images into it. It then builds the farm data object,
 * lets five page loaders fill its pages, and attaches the result to the report. The report class
 * lists its stylesheet resources. A second extension maps farm summary images to report paths
 * using the same fallbacks as the crop planting version, but with a fixed dpi and crop resizing.
 */
using JalmeDor.Core.Reports.Reports.YieldPotentialProgramReport.FarmReport;
using CropRecordsPCL.Models;
using CropRecordsPCL.Helper;
using RenraTec.Reports;

namespace CropRecordsPCL.Reports.YieldPotentialProgramReport
{
    public class BaseMapPage
    {
        /// <summary>
        /// Defaults to true, so a page stays visible unless a loader sets it to false.
        /// </summary>
        public bool ShowPage { get; set; } = true;
    }
    public class YieldPotentialProgramFarmReportXML : GenericReport
    {
        /// <summary>
        /// AddField replaces this with the loaded farm; the initializer keeps it non-null before
        /// loading.
        /// </summary>
        public YieldPotentialProgramReportFarmXML Farm = new YieldPotentialProgramReportFarmXML();
        
        public YieldPotentialProgramFarmReportXML()
        {
            // Stylesheet resources are added in order: the report sheet, then the master page
            // sheet, then one sheet for each farm page.
            ReportName = "YPPFarmReport";
            xslIsGenerated = false;
            xslFileResources.Add("YieldPotentialProgramReport/FarmReport/YieldPotentialProgramFarmReport.xsl");
            xslFileResources.Add("MasterPortraitYPP.xsl");

            xslFileResources.Add("YieldPotentialProgramReport/FarmReport/AcresByValue/AcresByValue_StyleSheet.xsl");
            xslFileResources.Add("YieldPotentialProgramReport/FarmReport/AverageYieldVsActualYield/AverageYieldVsActualYield_StyleSheet.xsl");
            xslFileResources.Add("YieldPotentialProgramReport/FarmReport/CropByVariety/CropByVariety_StyleSheet.xsl");
            xslFileResources.Add("YieldPotentialProgramReport/FarmReport/NutrientBoxPlot/NutrientBoxPlot_StyleSheet.xsl");
            xslFileResources.Add("YieldPotentialProgramReport/FarmReport/YieldDistributionByZone/YieldDistributionByZone_StyleSheet.xsl");
        }

        public override string toXML()
        {
            return SerializeObject(typeof(YieldPotentialProgramFarmReportXML));
        }
    }


    /// <summary>
    /// A single shared loader. It keeps only the two injected helpers in fields, and LoadReport
    /// works on locals, so no per-report state carries over between calls.
    /// </summary>
    [SRDISingleton]
    public class YieldPotentialProgramFarmReportXMLLoader
    {
        private ReportsHelper reportsHelper;
        private ITempDirectoryPaths tempDirectoryPaths;

        public YieldPotentialProgramFarmReportXMLLoader(
            ITempDirectoryPaths tempDirectoryPaths, ReportsHelper reportsHelper)
        {
            this.tempDirectoryPaths = tempDirectoryPaths;
            this.reportsHelper = reportsHelper;
        }

        /// <summary>
        /// The steps run in order: the report gets the injected temp paths before its
        /// TempDirectoryPath is read, and that directory is created before any image is extracted
        /// into it.
        /// </summary>
        public YieldPotentialProgramFarmReportXML LoadReport(IFarm farm, IContact contact, int cropYear)
        {
            YieldPotentialProgramFarmReportXML report = new YieldPotentialProgramFarmReportXML();

            report.TempDirectoryPaths = this.tempDirectoryPaths;

            // The directory is created only when it is absent, so an existing directory and its
            // files are left in place.
            if (System.IO.Directory.Exists(report.TempDirectoryPath) == false)
            {
                System.IO.Directory.CreateDirectory(report.TempDirectoryPath);
            }

            // The placeholder path is the fallback that an image slot receives when no image
            // exists.
            var defaultImagePath = reportsHelper.GetPlaceholderJPG(new FilePathApp(report.TempDirectoryPath));
            var logoImagePath = reportsHelper.GetEmbeddedResourceImage(
                "SWAT MAPS - with black - 72 ppi.png",
                new FilePathApp(report.TempDirectoryPath));

            var iconImagePath = reportsHelper.GetEmbeddedResourceImage(
                "SWATiconSmall.jpg",
                new FilePathApp(report.TempDirectoryPath));

            // The null-forgiving operators only silence nullability warnings; a null path would
            // still be passed through unchanged.
            AddField(
                report,
                farm,
                report.TempDirectoryPath!,
                defaultImagePath!,
                logoImagePath!,
                iconImagePath!,
                cropYear
                );

            return report;
        }

        /// <summary>
        /// Builds the farm data object with fresh page objects, fills each page through its loader,
        /// and then assigns the result to the report's Farm field.
        /// </summary>
        private void AddField(YieldPotentialProgramFarmReportXML yieldPotentialProgramFarmReportXml, IFarm farm, string tempDirectoryPath, string defaultImagePath, string logoImagePath, string iconImagePath, int cropYear)
        {
            // Acres uses the format "0.#", so 120.46 becomes "120.5" and 120.0 becomes "120".
            var fieldXml = new YieldPotentialProgramReportFarmXML
            {
                FarmName = farm.FarmName,
                Acres = farm.Acres.ToString("0.#"),
                LogoPath = logoImagePath,

                AcresByValuePage = new AcresByValuePage(),
                AverageYieldVsActualYieldPage = new AverageYieldVsActualYieldPage(),
                NutrientBoxPlotPage = new NutrientBoxPlotPage(),
                CropByVarietyPage = new CropByVarietyPage(),
                YieldDistributionByZonePage = new YieldDistributionByZonePage()
            };

            // Each loader writes into the page object created above, so the pages must be
            // constructed before these calls.
            AcresByCropPage_Loader.Load(farm, fieldXml.AcresByValuePage, tempDirectoryPath, defaultImagePath, cropYear);
            AverageYieldVsActualYieldPage_Loader.Load(farm, fieldXml.AverageYieldVsActualYieldPage, tempDirectoryPath, defaultImagePath, cropYear);
            NutrientBoxPlotPage_Loader.Load(farm, fieldXml.NutrientBoxPlotPage, tempDirectoryPath, defaultImagePath, cropYear);
            CropByVarietyPage_Loader.Load(farm, fieldXml.CropByVarietyPage, tempDirectoryPath, defaultImagePath, cropYear);
            YieldDistributionByZonePage_Loader.Load(farm, fieldXml.YieldDistributionByZonePage, tempDirectoryPath, defaultImagePath, cropYear);

            yieldPotentialProgramFarmReportXml.Farm = fieldXml;
        }
    }

    /// <summary>
    /// Farm data for the report: the name, the formatted acreage, the logo path and one object for
    /// each page.
    /// </summary>
    public class YieldPotentialProgramReportFarmXML
    {
        public string FarmName { get; set; }
        public string Acres { get; set; }
        public string Year { get; set; }

        public string? LogoPath { get; set; }

        public AcresByValuePage AcresByValuePage { get; set; }
        public AverageYieldVsActualYieldPage AverageYieldVsActualYieldPage { get; set; }
        public NutrientBoxPlotPage NutrientBoxPlotPage { get; set; }
        public CropByVarietyPage CropByVarietyPage { get; set; }
        public YieldDistributionByZonePage YieldDistributionByZonePage { get; set; }
    }

    /// <summary>
    /// Uses the same fallbacks as the crop planting version, but dpi is fixed at 96 and the copy
    /// uses crop resizing instead of a mode chosen by dpi.
    /// </summary>
    public static class YPPFarmSummaryImageToReportPathManager
    {
        public static string GetReportImagePath(this Models.YieldPotentialProgram.FarmSummaryImage.IFarmSummaryImage? farmSummaryImage, string tempDirectoryPath, string defaultImagePath, int width, int height)
        {
            if (farmSummaryImage == null)
                return defaultImagePath;

            if (farmSummaryImage.SummaryImageFileReference == null ||
                !farmSummaryImage.SummaryImageFileReference.ExistsInDatabase)
                return defaultImagePath;

            return IFileReference_Manager.CopyToTemporaryFileResized2(
                farmSummaryImage.SummaryImageFileReference,
                tempDirectoryPath,
                ReportsHelper.getFOPImageSize(width, height, 96),
                CRImageResizeMode.Crop);
        }

    }
}
