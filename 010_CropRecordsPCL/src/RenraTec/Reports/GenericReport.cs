/*
 * Base for reports that serialize themselves to XML and carry the stylesheets used to print them.
 * Setting TempDirectoryPaths creates a timestamped folder that later steps write into.
 * WriteOutXSLFileResources copies embedded stylesheets there. SerializeObject produces the XML
 * text that GenericReportPrinter hands to FOPReportPrinter.
 */
using RenraTec.Models;
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Text;
using System.Xml;
using System.Xml.Serialization;
using CropRecordsPCL.Models;

#nullable disable
namespace RenraTec.Reports
{
  public abstract class GenericReport
  {
    private ITempDirectoryPaths _tempDirectoryPaths;
    [XmlIgnore]
    public string xslFileName { get; set; } = "";

    [XmlIgnore]
    public string ReportName { get; set; } = "";

    [XmlIgnore]
    public bool xslIsGenerated { get; set; }

    [XmlIgnore]
    public ITempDirectoryPaths TempDirectoryPaths
    {
      get => this._tempDirectoryPaths;
      // Creates the daily temp folder if needed, then a subfolder named by the current time to the
      // second (yyyyMMddHHmmss). Two reports set within the same second share one folder.
      set
      {
        this._tempDirectoryPaths = value;
        string TempDirecotryYear = Path.Combine(this._tempDirectoryPaths.TempDirectoryDaily.ToString());
        if (!Directory.Exists(TempDirecotryYear))
          Directory.CreateDirectory(TempDirecotryYear);
        this.TempDirectoryPath = Path.Combine(TempDirecotryYear, DateTime.Now.ToString("yyyyMMddHHmmss") ?? "");
        if (!Directory.Exists(this.TempDirectoryPath))
          Directory.CreateDirectory(this.TempDirectoryPath);
      }
    }

    public abstract string toXML();

    /// <summary>
    /// Writes indented UTF-8 XML with a declaration into memory, then decodes the bytes to a
    /// string. The result starts with a byte-order-mark character, which LoadPDFStream trims.
    /// </summary>
    public string SerializeObject(Type type)
    {
      using (MemoryStream memoryStream = new MemoryStream())
      {
        XmlWriterSettings settings = new XmlWriterSettings()
        {
          CloseOutput = false,
          Encoding = Encoding.UTF8,
          OmitXmlDeclaration = false,
          Indent = true
        };
        // The writer is disposed before ToArray so that all buffered output reaches the stream.
        // CloseOutput false leaves the stream readable afterwards.
        using (XmlWriter xmlWriter = XmlWriter.Create(memoryStream, settings))
        {
          XmlSerializer xmlSerializer = new XmlSerializer(type);
          xmlSerializer.Serialize(xmlWriter, this);
        }
        return Encoding.UTF8.GetString(memoryStream.ToArray());
      }
    }

    [XmlIgnore]
    public List<string> xslFileResources { get; set; } = new List<string>();

    [XmlIgnore]
    public string TempDirectoryPath = "";

    /// <summary>
    /// Extracts every listed resource into TempDirectoryPath and returns the first one's path. It
    /// returns "" when the list is empty, which PrintPDF treats as the signal to use xslFileName.
    /// </summary>
    public string WriteOutXSLFileResources()
    {
      string firstXslFilePath = "";
      for (int index = 0; index < this.xslFileResources.Count; ++index)
      {
        string xslFileResource = this.xslFileResources[index];
        string xslFilePath = this.ExtractResourceToFile(xslFileResource);
        if (index == 0)
          firstXslFilePath = xslFilePath;
      }
      return firstXslFilePath;
    }

    private string ExtractResourceToFile(string resourcePath)
    {
      string tempFilePath = "";
      // "FieldScoutingReport/FieldScoutingReport.xsl" becomes resource
      // "JalmeDor.Core.Reports.Reports.FieldScoutingReport.FieldScoutingReport.xsl".
      string resourceName = "JalmeDor.Core.Reports.Reports." + resourcePath.Replace("/", ".");
      string destFilePath = Path.Combine(this.TempDirectoryPath, Path.GetFileName(resourcePath));
      using (Stream manifestResourceStream = Assembly.GetExecutingAssembly().GetManifestResourceStream(resourceName))
      {
        using (StreamReader streamReader = new StreamReader(manifestResourceStream))
        {
          string contents = streamReader.ReadToEnd();
          File.WriteAllText(destFilePath, contents);
          tempFilePath = destFilePath;
        }
      }
      return tempFilePath;
    }
  }
}
