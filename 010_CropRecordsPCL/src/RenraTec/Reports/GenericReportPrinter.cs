/*
 * Prints a GenericReport through FOPReportPrinter, either to a PDF file in the report's temp
 * folder or into a caller's memory stream.
 */
using RenraTec;
using System;
using System.IO;
using System.Reflection;
using CropRecordsPCL;
using CropRecordsPCL.Reports;

#nullable disable
namespace RenraTec.Reports
{
  [SRDISingleton]
  public class GenericReportPrinter
  {
    private FOPReportPrinter _fopReportPrinter;

    public GenericReportPrinter(FOPReportPrinter fopReportPrinter)
    {
      this._fopReportPrinter = fopReportPrinter;
    }

    public string PrintPDF(GenericReport genericReport)
    {
      string directoryName = Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location);
      string xslFilePath = genericReport.WriteOutXSLFileResources();
      // With no embedded stylesheet, xslFileName is looked up under Reports/StyleSheets beside the
      // assembly. The exception is a generated stylesheet path that already exists, which is used
      // as is.
      if (xslFilePath == "")
      {
        if (!genericReport.xslIsGenerated)
        {
          xslFilePath = Path.Combine(directoryName, "Reports", "StyleSheets", genericReport.xslFileName);
        }
        else
        {
          string path = genericReport.xslFileName;
          xslFilePath = !File.Exists(path) ? Path.Combine(directoryName, "Reports", "StyleSheets", path) : path;
        }
      }
      // The file ID joins ReportName, a short date and a new GUID, so IDs differ between runs.
      return this._fopReportPrinter.CreatePDF(xslFilePath, genericReport.toXML(), genericReport.ReportName + ReportsHelper.ShortDate() + Guid.NewGuid().ToString(), genericReport.TempDirectoryPath);
    }

    public void LoadPdfStream(GenericReport genericReport, MemoryStream stream)
    {
      string xmlReportData = genericReport.toXML();
      // Unlike PrintPDF, this uses only the embedded stylesheet resources, with no fallback to
      // xslFileName.
      string xslFilePath = genericReport.WriteOutXSLFileResources();
      this._fopReportPrinter.LoadPDFStream(xslFilePath, xmlReportData, stream);
    }
  }
}
