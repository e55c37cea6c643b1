/*
 * Checks the SWAT CAM report path. ElnoRexReportLoaderService fills an ElnoRexReportXml from zone
 * statistics, and GenericReportPrinter prints it to PDF; both are resolved from a service
 * collection, and the PDF text is read back with PdfPig. Two more tests cover how
 * ZoneStatistics_Manager picks a detection layer and how coverage strings are parsed under a
 * comma-decimal culture.
 */
using CropRecordsClientDB;
using CropRecordsPCL;
using CropRecordsPCL.ElnoRex;
using CropRecordsPCL.Models.ElnoRex;
using CropRecordsPCL.Models.Reports.ElnoRex;
using CropRecordsPCL.Sync;
using JalmeDor.Core.Reports.Services;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Extensions.Logging.Abstractions;
using RenraTec.Reports;
using System.Globalization;
using UglyToad.PdfPig;

namespace JalmeDor.Tests.Reports;

public class ElnoRexReportTests
{
    [Fact]
    public void SwatCamReport_PrintsTheFieldAndTheRatedZonePairsToPdf()
    {
        var services = new ServiceCollection();
        services.AddLogging();
        services.RegisterDIForCropRecordsCoreReports();
        // A CRDataContext built from blank DBInfo objects is registered so the provider can supply
        // one; the report data below is passed in directly.
        services.AddSingleton(new CRDataContext(NullLogger<CRDataContext>.Instance, new DBInfo(), new DBInfo(), new DBInfo()));
        using var provider = services.BuildServiceProvider();

        // Zone 0 is the whole field; zones 1 and 2 vary more (CV 50 %) than the others (CV 20 %), and
        // zone 10 has no images, so its average is 0.
        var statistics = new List<ZoneStatistics> { new(0, 90, 50, 10) };
        for (int zone = 1; zone <= 10; zone++)
        {
            statistics.Add(zone < 10 ? new ZoneStatistics(zone, 10, 50, zone <= 2 ? 25 : 10) : new ZoneStatistics(zone, 0, 0, 0));
        }
        var reportData = new ElnoRexReportItemsModel
        {
            FarmName = "Prairie Rose Farms", FieldName = "Willow Creek", FieldAcres = "156", FieldCrop = "Canola",
            Notes = "Reseed the low spot", SelectedSwatMap = new ServerSync_ElnoRex_Map_V1 { ActivityDateStart = new DateTime(2024, 6, 5) },
            Charts = new List<ElnoRexReportChartAndImageModel>(),
        };
        var report = new ElnoRexReportXml { FarmName = reportData.FarmName };

        provider.GetRequiredService<ElnoRexReportLoaderService>().LoadElnoRexReport(
            report, reportData.SelectedSwatMap, reportData, new List<string> { "", "", "", "", "" }, statistics);
        string pdfPath = provider.GetRequiredService<GenericReportPrinter>().PrintPDF(report);

        using PdfDocument pdf = PdfDocument.Open(pdfPath);
        // Page texts are joined with newlines, so each check below can match a phrase on any page.
        string text = string.Join("\n", pdf.GetPages().Select(page => page.Text));
        // The weighted CV over zones 1 to 9 is 27 %: very low; the pair of zones 1 and 2 rates low,
        // and the pair of zones 9 and 10 is rated by zone 9 alone.
        Assert.Equal("Very Low", report.Zone1to10Data[4].Variability);
        foreach (string value in new[] { "SWAT CAM Assessment Report", "Willow Creek - June/05/2024 - Canola", "Prairie Rose Farms",
                     "FieldCropCoverCVPercentRating: Very Low", "Zone 1 - 2", "Variability: Low", "Zone 9 - 10", "Reseed the low spot" })
        {
            Assert.Contains(value, text);
        }
    }

    [Fact]
    public void TheReportTakesTheCropAndWeedsLayers_ByTheirWholeFieldAverage_NotItsWholeNumber()
    {
        var statistics = new Dictionary<string, List<ZoneStatistics>>
        {
            ["cropearlystage"] = new() { new ZoneStatistics(0, 10, 12.9, 1) },
            ["cropmidstage"] = new() { new ZoneStatistics(0, 10, 12.4, 1) },
            ["weeds_earlystage"] = new() { new ZoneStatistics(0, 10, 3.9, 1) },
            ["weeds_midstage"] = new() { new ZoneStatistics(0, 10, 3.5, 1) },
        };

        // As whole numbers, the crop averages 12.9 and 12.4 both give 12, and the weed averages
        // 3.9 and 3.5 both give 3, so these choices depend on the decimals.
        Assert.Equal("cropearlystage", ZoneStatistics_Manager.GetDetectionType("Crop", statistics));
        Assert.Equal("weeds_midstage", ZoneStatistics_Manager.GetDetectionType("Weeds", statistics));
    }

    [Fact]
    public void ZoneStatistics_ReadTheCameraCoverage_WithItsPointDecimals_OnACommaDecimalDevice()
    {
        var culture = CultureInfo.CurrentCulture;
        try
        {
            CultureInfo.CurrentCulture = new CultureInfo("de-DE");
            var images = new[] { "12.5", "7.5" }.Select(coverage => new ServerSync_ElnoRex_ImageProcessingResults_Result_V1
            {
                ElnoRexImageID = Guid.NewGuid(), SwatZone = "1", AiModelType = "CropAndWeeds",
                ResultJson = "{\"AIModels\":[{\"DetectionType\":\"Vegetation\",\"PercentCoverage\":\"" + coverage + "\"}]}",
            }).ToList();
            var statistics = new Dictionary<string, List<ZoneStatistics>>();

            ZoneStatistics.GenerateElnorexStatisticsCropAndWeeds2(images, statistics);

            // Under de-DE, reading "12.5" with the current culture would not give 12.5. The
            // expected 10 is the mean of 12.5 and 7.5, so both strings must be read with a point
            // decimal.
            Assert.Equal(10, statistics["vegetation"][0].Average);
        }
        finally
        {
            // Restoring the culture keeps the change from reaching later tests on this thread.
            CultureInfo.CurrentCulture = culture;
        }
    }
}
