/*
 * Prints a GeneralFarmReportXML with an RTF body to PDF and reads the words back with PdfPig. It
 * checks that the header fields and the RTF text appear, with the bold group and the \'e9 escape
 * shown as plain text and the font table name left out.
 */
using CropRecordsClientDB;
using Microsoft.Extensions.Logging.Abstractions;
using UglyToad.PdfPig;

namespace JalmeDor.Tests.Reports;

public class GeneralFarmReportPdfTests
{
    [Fact]
    public void GeneralFarmReport_PrintsTheHeaderAndTheRtfTextToPdf()
    {
        string folder = Path.Combine(Path.GetTempPath(), "jalmedor-gfr-" + Guid.NewGuid().ToString("N"));
        var report = new GeneralFarmReportXML
        {
            FarmName = "Prairie Rose Farms", DatePrinted = "June 5, 2024", Attention = "Pat", CreatedBy = "Sam Agronomist",
            Cellular = "cell:555-0100", TempDirectoryPath = folder,
            ReportTextRTF = @"{\rtf1\ansi{\fonttbl{\f0 Calibri;}}\f0\fs20 Spray the {\b north quarter}\par Caf\'e9 notes\par}",
        };

        string pdfPath = new GeneralFarmReportXMLPrinter(NullLogger<GeneralFarmReportXMLPrinter>.Instance).PrintPDF(report);

        // The PDF must be written inside the report's TempDirectoryPath, which here is a fresh
        // GUID-named folder.
        Assert.StartsWith(folder, pdfPath);
        using PdfDocument pdf = PdfDocument.Open(pdfPath);
        string text = string.Join(" ", pdf.GetPages().SelectMany(page => page.GetWords()).Select(word => word.Text));
        foreach (string value in new[] { "Prairie Rose Farms", "Attention: Pat", "Spray the north quarter", "Café notes", "Sam Agronomist" })
        {
            Assert.Contains(value, text);
        }
        Assert.DoesNotContain("Calibri", text);
    }
}
