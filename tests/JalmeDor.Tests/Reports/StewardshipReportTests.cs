/*
 * Tests for the stewardship report: loading it and printing it to PDF through the report DI
 * registrations, summing the field acres, and the PDF printer's handling of a missing stylesheet.
 * Services() builds the container as the program joins the reports, with a data context over empty
 * DBInfo objects. The print test reads the PDF text back with PdfPig and checks that the farm,
 * fields, crops and totals appear.
 */
using CropRecordsClientDB;
using CropRecordsPCL;
using CropRecordsPCL.Models;
using CropRecordsPCL.Reports;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Extensions.Logging.Abstractions;
using RenraTec.Reports;
using UglyToad.PdfPig;

namespace JalmeDor.Tests.Reports;

public class StewardshipReportTests
{
    /// <summary>
    /// The reports as the program joins them: the core's SRDI classes, with the user database's
    /// temp folders (DBInfo puts them under the system temp folder).
    /// </summary>
    private static ServiceProvider Services()
    {
        var services = new ServiceCollection();
        services.AddLogging();
        services.RegisterDIForCropRecordsCoreReports();
        // Registered as a singleton so the report classes can resolve it; the report data comes
        // from the plantings passed in, not from these empty databases.
        services.AddSingleton(new CRDataContext(NullLogger<CRDataContext>.Instance, new DBInfo(), new DBInfo(), new DBInfo()));
        return services.BuildServiceProvider();
    }

    [Fact]
    public void StewardshipReport_PrintsTheFarmsFieldsAndTotalsToPdf()
    {
        using var provider = Services();
        var plantings = new List<StewardshipCropPlanting>
        {
            new() { FieldName = "North Quarter", DistinctCrops = "Canola", Acres = 158.5,
                NitrogenQualification = StewardshipQualification.Advanced, PhosphateQualification = StewardshipQualification.Basic },
            new() { FieldName = "Home Section", DistinctCrops = "Durum", Acres = 640,
                NitrogenQualification = StewardshipQualification.Intermediate, PhosphateQualification = StewardshipQualification.NotQualified },
        };

        StewardshipReportXML report = provider.GetRequiredService<StewardshipReport_Loader>().LoadReport(
            plantings, "", "", "", "", "Prairie Rose Farms", 2024, "Dana Field", "Agronomist", "Split the nitrogen", false);
        provider.GetRequiredService<ReportsLauncher>().PrintAndLaunchPDF(report);

        // The PDF is written to the report's temp directory under a name that starts with
        // ReportName, and exactly one such file must exist.
        string pdfPath = Assert.Single(Directory.GetFiles(report.TempDirectoryPath, report.ReportName + "*.pdf"));
        using PdfDocument pdf = PdfDocument.Open(pdfPath);
        string text = string.Join("\n", pdf.GetPages().Select(page => page.Text));
        // "798" matches the total 158.5 + 640 = 798.5 whether it is printed whole or with its
        // fraction.
        foreach (string value in new[] { "Stewardship Report", "Prairie Rose Farms", "Prepared by: Dana Field", "North Quarter", "Home Section", "Canola", "Durum", "158.5", "798", "Split the nitrogen" })
        {
            Assert.Contains(value, text);
        }
    }

    [Fact]
    public void StewardshipFieldSummary_FractionalPlantings_AddTheirWholeAcresToTheLevelTotals()
    {
        var report = new StewardshipReportXML();
        var plantings = new[] { 10.7, 5.6 }.Select(acres => new StewardshipCropPlanting { FieldName = "Slough Field", DistinctCrops = "Canola", Acres = acres,
            NitrogenQualification = StewardshipQualification.Advanced, PhosphateQualification = StewardshipQualification.Basic }).ToList();

        // Both dependencies are null because this method runs without them.
        new StewardshipReport_Loader(null, null).UpdateFieldSummary(report, plantings, false);

        // "16" is the 16.3 sum made whole, not 11 + 6 = 17 or 10 + 5 = 15 from making each
        // planting whole first.
        Assert.Equal(("16", "16", "16"), (report.TotalAcres, report.NitrogenAdvancedAcres, report.PhosphateBasicAcres));
    }

    [Fact]
    public void CreatePDF_WithAMissingStylesheet_ReturnsNoPathAndLogsTheError()
    {
        using var provider = Services();
        string folder = Path.Combine(Path.GetTempPath(), "JalmeDorReportTests", Guid.NewGuid().ToString());

        string pdfPath = provider.GetRequiredService<FOPReportPrinter>().CreatePDF(
            Path.Combine(folder, "NoSuchReport.xsl"), "<Report/>", "MissingStylesheet", folder);

        // On failure CreatePDF returns "" and writes the error, naming the stylesheet, to
        // ReportGenerationErrors.txt in the output folder, with no PDF left behind.
        Assert.Equal("", pdfPath);
        Assert.Contains("NoSuchReport.xsl", File.ReadAllText(Path.Combine(folder, "ReportGenerationErrors.txt")));
        Assert.Empty(Directory.GetFiles(folder, "*.pdf"));
    }
}
