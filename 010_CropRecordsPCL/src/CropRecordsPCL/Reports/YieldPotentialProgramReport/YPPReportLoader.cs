/*
 * Builds a YieldPotentialProgramReportXML for a single crop planting. LoadReport makes sure the
 * temp directory exists and has ReportsHelper write a placeholder image and two embedded images
 * into it. It then fills the page footer from the contact and the current date and calls AddField.
 * AddField copies field, farm and planting details into a new field entry, runs the per-page
 * loaders on that entry's page models with the shared temp directory, placeholder path and dpi,
 * and appends the entry to report.Fields.
 */
using System;
using System.IO;
using CropRecordsPCL.Models;

namespace CropRecordsPCL.Reports.YieldPotentialProgramReport;

[SRDISingleton]
public class YPPReportLoader
{
    private ReportsHelper reportsHelper;
    private ITempDirectoryPaths tempDirectoryPaths;

    public YPPReportLoader(ReportsHelper reportsHelper, ITempDirectoryPaths tempDirectoryPaths)
    {
        this.reportsHelper = reportsHelper;
        this.tempDirectoryPaths = tempDirectoryPaths;
    }

    /// <summary>
    /// dpi defaults to 96 and reaches every page loader unchanged.
    /// </summary>
    public YieldPotentialProgramReportXML LoadReport(ICropPlanting cropPlanting, IContact contact, int dpi = 96)
    {
        // set up temp directory

        var report = new YieldPotentialProgramReportXML();
        // Assigned before anything reads report.TempDirectoryPath, which every file written below
        // uses.
        report.TempDirectoryPaths = tempDirectoryPaths;
        // Only creates the directory when it is missing; an existing one is kept along with its
        // files.
        if (!Directory.Exists(report.TempDirectoryPath))
        {
            Directory.CreateDirectory(report.TempDirectoryPath);
        }

        // image setup
        var defaultImagePath = reportsHelper.GetPlaceholderJPG(new FilePathApp(report.TempDirectoryPath));

        // page footer/header images.
        var reportFooter = reportsHelper.GetEmbeddedResourceImage(
            "SWAT MAPS - with black - 72 ppi.png",
            new FilePathApp(report.TempDirectoryPath)
        );
        // Both images land in the temp directory; AddField stores the first as HeaderLogoPath and
        // this one as FooterLogoPath.
        var swatSmallImage = reportsHelper.GetEmbeddedResourceImage(
            "SWATiconSmall.jpg",
            new FilePathApp(report.TempDirectoryPath)
        );

        LoadHeaderAndFooter(report, contact, cropPlanting.IFarm);

        // adding fields to the report
        AddField(report, cropPlanting, report.TempDirectoryPath, defaultImagePath, reportFooter, swatSmallImage, dpi);

        return report;
    }

    private static void LoadHeaderAndFooter(YieldPotentialProgramReportXML report, IContact contact, IFarm farm)
    {
        // The local date in the current culture's long format, so the footer reflects when the
        // report is built.
        var footerDate = DateTime.Now.ToLongDateString();
        report.PageFooter.Load(contact, footerDate);
    }

    private static void AddField(YieldPotentialProgramReportXML report, ICropPlanting cropPlanting, string tempDirectoryPath,
        string defaultImagePath, string logoImagePath, string iconImagePath, int dpi = 96)
    {
        var farm = cropPlanting.IFarm;
        var field = cropPlanting.IField;

        // Acreage uses the "0.#" format, so 12.34 becomes "12.3" and 12.0 becomes "12".
        var xmlField = new YieldPotentialProgramReportXMLField
        {
            FieldName = field.FieldName,
            Landlocation = field.LandLocation,
            FarmName = farm.FarmName,
            CurrentCrop = cropPlanting.CropsAndVarietiesPlantedString(),
            CurrentCropYear = cropPlanting.CropYear.ToString(),
            AcresGPS = field.AcresGPS.ToString("0.#"),
            Acres = cropPlanting.Acres.ToString("0.#"),
            AcresUnitHeader = Helper.AcresConverter.AcresUnitHeading(field.AcresUnit),
            HeaderLogoPath = logoImagePath,
            FooterLogoPath = iconImagePath
        };

        // Each loader fills the page instance that xmlField already created; no page object is
        // replaced here.
        YieldMapPage_Loader.Load(cropPlanting, xmlField.YieldMapPage, tempDirectoryPath, defaultImagePath, dpi);
        SwatMapPage_Loader.Load(cropPlanting, xmlField.SwatMapPage, tempDirectoryPath, defaultImagePath, dpi);
        MultiYearYieldMapPage_Loader.Load(cropPlanting, xmlField.MultiYearYieldMapPage, tempDirectoryPath, defaultImagePath, dpi);
        MultiYearStabilityPage_Loader.Load(cropPlanting, xmlField.MultiYearStabilityPage, tempDirectoryPath, defaultImagePath, dpi);
        ElnoRexSummaryPage_Loader.Load(cropPlanting, xmlField.ElnoRexSummaryPage, tempDirectoryPath, defaultImagePath, dpi);
        QualeVexSummaryPage_Loader.Load(cropPlanting, xmlField.QualeVexSummaryPage, tempDirectoryPath, defaultImagePath, dpi);
        WeatherAndRootActivityPage_Loader.Load(cropPlanting, xmlField.WeatherAndRootActivityPage, tempDirectoryPath, defaultImagePath, dpi);
        SoilTestSummaryPage_Loader.Load(cropPlanting, xmlField.SoilTestSummaryPage, tempDirectoryPath, defaultImagePath, dpi);
        ProfitMapPage_Loader.Load(cropPlanting, xmlField.ProfitMapPage, tempDirectoryPath, defaultImagePath, dpi);
        // The field is added only after all loaders return, so an exception in any of them leaves
        // report.Fields unchanged.
        report.Fields.Add(xmlField);
    }
}
