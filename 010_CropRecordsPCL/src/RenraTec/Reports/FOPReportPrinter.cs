/*
 * Turns XML report data into a PDF. An XSLT stylesheet first converts the XML to XSL-FO, and
 * FonetDriver then renders that FO. CreatePDF works through .xml, .fo and .pdf files that share a
 * fresh base name in a temp folder, and returns the PDF path or "" on failure. LoadPDFStream runs
 * the same two steps in memory and writes into the caller's stream.
 */
using RenraTec;
using Fonet;
using Microsoft.Extensions.Logging;
using System;
using System.Diagnostics;
using System.IO;
using System.Runtime.InteropServices;
using System.Xml;
using System.Xml.Xsl;
using CropRecordsPCL;

#nullable disable
namespace RenraTec.Reports
{
  [SRDISingleton]
  public class FOPReportPrinter
  {
    private ILogger<FOPReportPrinter> _logger;

    public FOPReportPrinter(ILogger<FOPReportPrinter> logger) => this._logger = logger;

    /// <summary>
    /// If any step throws, the exception is logged, appended to an error file in the temp folder
    /// and breaks into an attached debugger. The method then returns the empty path.
    /// </summary>
    public string CreatePDF(
      string xslFilePath,
      string xmlReportData,
      string pdfFileID,
      string tempDirectoryPath)
    {
      string pdfFilePath1 = "";
      try
      {
        FOPReportPrinter.CreateTempDirectoryIfItDoesntExist(tempDirectoryPath);
        // Fresh names stop one run overwriting another with the same ID. If "R.pdf" exists, for
        // example, the files become "R(1).xml", "R(1).fo" and "R(1).pdf".
        FOPReportPrinter.FopPDFPaths paths = this.GetPDFPathsThatDontAlreadyExist(pdfFileID, tempDirectoryPath);
        if (!this.WriteXMLFile(xmlReportData, paths.XmlFilePath))
          return "";
        XslCompiledTransform xslCompiledTransform = new XslCompiledTransform(true);
        // Stylesheet scripts are enabled only on .NET Framework, since other runtimes do not
        // support XSLT script blocks. The document() function stays off on every runtime.
        XsltSettings settings = !RuntimeInformation.FrameworkDescription.StartsWith(".NET Framework") ? new XsltSettings(false, false) : new XsltSettings(false, true);
        // Lets the stylesheet resolve imports and includes relative to xslFilePath.
        XmlUrlResolver stylesheetResolver = new XmlUrlResolver();
        xslCompiledTransform.Load(xslFilePath, settings, stylesheetResolver);
        xslCompiledTransform.Transform(paths.XmlFilePath, paths.FoFilePath);
        FonetDriver.Make().Render(paths.FoFilePath, paths.PdfFilePath);
        pdfFilePath1 = paths.PdfFilePath;
      }
      catch (Exception ex)
      {
        this._logger.LogError(ex.ToString());
        this.LogErrorsToAFileIntheSameTempDirectoryAsTheReport(tempDirectoryPath, ex.ToString());
        if (Debugger.IsAttached)
          Debugger.Break();
      }
      return pdfFilePath1;
    }

    public void LoadPDFStream(string xslFilePath, string xmlReportData, MemoryStream targetStream)
    {
      XslCompiledTransform xslCompiledTransform = new XslCompiledTransform(true);
      string description = RuntimeInformation.FrameworkDescription;
      FonetDriver fonetDriver = FonetDriver.Make();
      // Keeps the renderer from closing targetStream, because the caller still reads it after this
      // method returns.
      fonetDriver.CloseOnExit = false;
      XsltSettings settings = !description.StartsWith(".NET Framework") ? new XsltSettings(false, false) : new XsltSettings(false, true);
      XmlUrlResolver stylesheetResolver = new XmlUrlResolver();
      xslCompiledTransform.Load(xslFilePath, settings, stylesheetResolver);
      // Drops a leading byte-order-mark character, which would otherwise stop XmlReader parsing
      // the string. SerializeObject's UTF-8 output carries one.
      using (StringReader input = new StringReader(xmlReportData.TrimStart('\uFEFF')))
      {
        using (XmlReader inputDocument = XmlReader.Create(input))
        {
          using (MemoryStream memoryStream = new MemoryStream())
          {
            xslCompiledTransform.Transform(inputDocument, null, memoryStream);
            // Rewinds the FO stream so that rendering reads it from the start.
            memoryStream.Seek(0L, SeekOrigin.Begin);
            fonetDriver.Render(memoryStream, targetStream);
            targetStream.Seek(0L, SeekOrigin.Begin);
          }
        }
      }
    }

    /// <summary>
    /// Errors from creating the folder are swallowed. After a successful create call, it polls
    /// every 50 ms until the folder is visible.
    /// </summary>
    private static void CreateTempDirectoryIfItDoesntExist(string tempDirectoryPath)
    {
      if (Directory.Exists(tempDirectoryPath))
        return;
      try
      {
        Directory.CreateDirectory(tempDirectoryPath);
        while (!Directory.Exists(tempDirectoryPath))
          System.Threading.Thread.Sleep(50);
      }
      catch (Exception ex)
      {
      }
    }

    private bool WriteXMLFile(string XMLString, string XMLFilePath)
    {
      string path = XMLFilePath;
      if (File.Exists(path))
        File.Delete(path);
      FileStream stream1 = new FileStream(path, FileMode.OpenOrCreate);
      StreamWriter streamWriter = new StreamWriter(stream1);
      streamWriter.Write(XMLString);
      streamWriter.Flush();
      streamWriter.Close();
      stream1.Close();
      return true;
    }

    /// <summary>
    /// Tries the suffixes "", "(1)", "(2)" and so on. It stops at the first base name for which
    /// none of the three files exists.
    /// </summary>
    private FOPReportPrinter.FopPDFPaths GetPDFPathsThatDontAlreadyExist(
      string pdfFileID,
      string tempDirectoryPath)
    {
      FOPReportPrinter.FopPDFPaths pathsThatDontAlreadyExist = new FOPReportPrinter.FopPDFPaths();
      int copyNumber;
      for (int index = 0; (copyNumber = index) >= 0; ++index)
      {
        string suffix = copyNumber > 0 ? $"({copyNumber})" : "";
        string fileBaseName = pdfFileID + suffix;
        pathsThatDontAlreadyExist.XmlFilePath = Path.Combine(tempDirectoryPath, fileBaseName + ".xml");
        pathsThatDontAlreadyExist.FoFilePath = Path.Combine(tempDirectoryPath, fileBaseName + ".fo");
        pathsThatDontAlreadyExist.PdfFilePath = Path.Combine(tempDirectoryPath, fileBaseName + ".pdf");
        if (!pathsThatDontAlreadyExist.AnyOfThePathsExist())
          break;
      }
      return pathsThatDontAlreadyExist;
    }

    /// <summary>
    /// If writing the log fails, the error is printed to the console rather than thrown back into
    /// CreatePDF's catch block.
    /// </summary>
    private void LogErrorsToAFileIntheSameTempDirectoryAsTheReport(
      string tempDirectoryPath,
      string errorMessage)
    {
      if (!Directory.Exists(tempDirectoryPath))
        return;
      string path = Path.Combine(tempDirectoryPath, "ReportGenerationErrors.txt");
      try
      {
        File.AppendAllText(path, errorMessage);
      }
      catch (Exception ex)
      {
        Console.WriteLine(ex);
      }
    }

    private class FopPDFPaths
    {
      public string XmlFilePath = "";
      public string FoFilePath = "";
      public string PdfFilePath = "";

      public bool AnyOfThePathsExist()
      {
        return File.Exists(this.XmlFilePath) || File.Exists(this.FoFilePath) || File.Exists(this.PdfFilePath);
      }
    }
  }
}
