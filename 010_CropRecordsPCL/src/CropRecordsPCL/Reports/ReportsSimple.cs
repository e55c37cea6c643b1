/*
 * Turns a variable-rate zone report into an object graph that XmlSerializer writes as XML, with
 * one page per zone observation. VRZoneReportLoader walks the report's observations and fills one
 * VRZoneReportObservationXML for each. Field, farm, crop and consultant details are copied as
 * text, and each referenced image is written to a file under the report's temp directory. Every
 * page shares that directory and the same consultant contact. VRZoneReportXML holds the pages and
 * hands serialization and its stylesheet resource to GenericReport.
 */
using CropRecordsPCL.Helper;
using CropRecordsPCL.Models;
using System;
using System.Collections.Generic;
using System.IO;
using System.Xml.Serialization;
using RenraTec.Reports;

namespace CropRecordsPCL.Reports {
  public class VRSummaryReportProductSummary {
    public Guid ProductID { get; set; }
    public Double Acres { get; set; }
    public Double WeightedAverageSum { get; set; }
    /// <summary>
    /// XmlSerializer needs a public parameterless constructor, so the empty constructors on these
    /// data classes must stay.
    /// </summary>
    public VRSummaryReportProductSummary() { }
  }
  
  public class VRZoneReportFooter {
    public string ConsultantInfoLine1 { get; set; } = "";
    public string ConsultantInfoLine2 { get; set; } = "";
    public string DatePrinted { get; set; } = "";
    public VRZoneReportFooter() { }
  }
  
  public class VRZoneReportHeader {
    public string FarmName { get; set; } = "";
    public string FieldName { get; set; } = "";
    public string ConsultantLogo { get; set; } = "";
    public VRZoneReportHeader() { }
  }
  [SRDISingleton]
  public class VRZoneReportLoader {
    private readonly ITempDirectoryPaths TempDirectoryPaths;
    private readonly IClientDeviceUser ClientDeviceUser;
    private ReportsHelper ReportsHelper;
    public VRZoneReportLoader(ITempDirectoryPaths tempDirectoryPaths, IClientDeviceUser clientDeviceUser, ReportsHelper reportsHelper) {
      TempDirectoryPaths = tempDirectoryPaths;
      ClientDeviceUser = clientDeviceUser;
      ReportsHelper = reportsHelper;
    }
    /// <summary>
    /// Returns an empty page list when the report has no observations.
    /// </summary>
    public VRZoneReportXML LoadReport(IVRZoneReport vrZoneReport) {
      var Output = new VRZoneReportXML();
      // Assigned before the loop, which reads Output.TempDirectoryPath for every page, so all
      // image files land in one directory.
      Output.TempDirectoryPaths = TempDirectoryPaths;
      foreach (var viVRZoneReportObservation in vrZoneReport.IVRZoneReportObservations()) {
        var newObservationPage = LoadVRZoneReportObservationXML(vrZoneReport, viVRZoneReportObservation, Output.TempDirectoryPath);
        Output.Pages.Add(newObservationPage);
      }
      return Output;
    }
    private VRZoneReportObservationXML LoadVRZoneReportObservationXML(IVRZoneReport vrZoneReport, IVRZoneReportObservation vrZoneReportObservation, string tempDirectoryPath) {
      var Output = new VRZoneReportObservationXML();
      var viField = vrZoneReportObservation.IField;
      Output.Acres = viField.AcresNominal.ToString();
      Output.AcresGPS = viField.AcresGPS.ToString();
      Output.AcresUnitHeading = AcresConverter.AcresUnitHeading(viField.AcresUnit);
      Output.LandLocation = viField.LandLocation;
      Output.ReportHeader.FieldName = viField.FieldName;
      var viObservation = vrZoneReportObservation.IVRZoneObservation;
      var viCropPlanting = viObservation.ICropPlanting;
      // With a planting description the crop reads as the crop-and-variety string, then " - ",
      // then the description, for example "Wheat - early seeding". Without one, it is the
      // crop-and-variety string alone.
      Output.Crop = !string.IsNullOrEmpty(viCropPlanting.PlantingDescription) ? viCropPlanting.CropsAndVarietiesPlantedString() + " - " + viCropPlanting.PlantingDescription : viCropPlanting.CropsAndVarietiesPlantedString();
      var viFarm = vrZoneReport.IFarm;
      Output.ReportHeader.FarmName = viFarm.FarmName;
      // The contact comes from the current device user, not from the farm, so every page gets the
      // same logo and footer.
      var viContact = ClientDeviceUser.IContact();
      var viLogoFileReference = viContact.ILogoFileReference();
      if (viLogoFileReference != null && viLogoFileReference.ExistsInDatabase)
        Output.ReportHeader.ConsultantLogo = viLogoFileReference.CopyToTemporaryFile(tempDirectoryPath);
      // Also catches the case where no logo was copied, since the property is still "" and
      // File.Exists("") is false. A placeholder JPG then stands in so the page always has an image
      // path.
      if (!File.Exists(Output.ReportHeader.ConsultantLogo))
        Output.ReportHeader.ConsultantLogo = ReportsHelper.GetPlaceholderJPG(new FilePathApp(tempDirectoryPath));
      // Backslashes become forward slashes so the stored path is usable in the generated XML.
      Output.ReportHeader.ConsultantLogo = Output.ReportHeader.ConsultantLogo.Replace("\\", "/");
      // Uses the local clock and the current culture's long date format, not farm time.
      Output.ReportFooter.DatePrinted = DateTime.Now.ToLongDateString();
      Output.ReportFooter.ConsultantInfoLine1 = viContact.FullName;
      Output.ReportFooter.ConsultantInfoLine2 = "cell:" + viContact.Cellular;
      // The stored ticks are read as UTC and shifted to the farm's local time before formatting.
      // dd/MM/yyyy puts the day first with two digits each for day and month.
      Output.DateScouted = new DateTime(viObservation.ObservationDateTicks, DateTimeKind.Utc).ToFarmLocalTime(viFarm).ToString("dd/MM/yyyy");
      Output.NotesString = viObservation.Notes;
      var viFieldMap = viObservation.IFieldFileReference;
      if (viFieldMap != null && viFieldMap.ExistsInDatabase)
        Output.FieldMapPath = viFieldMap.CopyToTemporaryFileResized2(tempDirectoryPath, ReportsHelper.getFOPImageSize(118.0, 48.0, 96.0));
      if (!File.Exists(Output.FieldMapPath))
        Output.FieldMapPath = ReportsHelper.GetPlaceholderJPG(new FilePathApp(tempDirectoryPath));
      Output.FieldMapPath = Output.FieldMapPath.Replace("\\", "/");
      // Computed once and reused by all five zones. Each zone repeats the same sequence as the
      // field map: copy if stored, use a placeholder if no file exists, then normalise the
      // slashes.
      CRSizeLong ResizeDimensions = ReportsHelper.getFOPImageSize(39.0, 63.0, 96.0);
      var viFR_Zone1 = viObservation.IFileReferenceZone1;
      if (viFR_Zone1 != null && viFR_Zone1.ExistsInDatabase)
        Output.Zone1MapPath = viFR_Zone1.CopyToTemporaryFileResized2(tempDirectoryPath, ResizeDimensions);
      if (!File.Exists(Output.Zone1MapPath))
        Output.Zone1MapPath = ReportsHelper.GetPlaceholderJPG(new FilePathApp(tempDirectoryPath));
      Output.Zone1MapPath = Output.Zone1MapPath.Replace("\\", "/");
      var viFR_Zone2 = viObservation.IFileReferenceZone2;
      if (viFR_Zone2 != null && viFR_Zone2.ExistsInDatabase)
        Output.Zone2MapPath = viFR_Zone2.CopyToTemporaryFileResized2(tempDirectoryPath, ResizeDimensions);
      if (!File.Exists(Output.Zone2MapPath))
        Output.Zone2MapPath = ReportsHelper.GetPlaceholderJPG(new FilePathApp(tempDirectoryPath));
      Output.Zone2MapPath = Output.Zone2MapPath.Replace("\\", "/");
      var viFR_Zone3 = viObservation.IFileReferenceZone3;
      if (viFR_Zone3 != null && viFR_Zone3.ExistsInDatabase)
        Output.Zone3MapPath = viFR_Zone3.CopyToTemporaryFileResized2(tempDirectoryPath, ResizeDimensions);
      if (!File.Exists(Output.Zone3MapPath))
        Output.Zone3MapPath = ReportsHelper.GetPlaceholderJPG(new FilePathApp(tempDirectoryPath));
      Output.Zone3MapPath = Output.Zone3MapPath.Replace("\\", "/");
      var viFR_Zone4 = viObservation.IFileReferenceZone4;
      if (viFR_Zone4 != null && viFR_Zone4.ExistsInDatabase)
        Output.Zone4MapPath = viFR_Zone4.CopyToTemporaryFileResized2(tempDirectoryPath, ResizeDimensions);
      if (!File.Exists(Output.Zone4MapPath))
        Output.Zone4MapPath = ReportsHelper.GetPlaceholderJPG(new FilePathApp(tempDirectoryPath));
      Output.Zone4MapPath = Output.Zone4MapPath.Replace("\\", "/");
      var viFR_Zone5 = viObservation.IFileReferenceZone5;
      if (viFR_Zone5 != null && viFR_Zone5.ExistsInDatabase)
        Output.Zone5MapPath = viFR_Zone5.CopyToTemporaryFileResized2(tempDirectoryPath, ResizeDimensions);
      if (!File.Exists(Output.Zone5MapPath))
        Output.Zone5MapPath = ReportsHelper.GetPlaceholderJPG(new FilePathApp(tempDirectoryPath));
      Output.Zone5MapPath = Output.Zone5MapPath.Replace("\\", "/");
      return Output;
    }
  }

  /// <summary>
  /// XmlType renames the class in the serialized XML, so these items are written under the name
  /// Note.
  /// </summary>
  [XmlType("Note")]
  public class VRZoneReportNote {
    public string NoteLine { get; set; } = "";
    public VRZoneReportNote() { }
  }
  [XmlType("ReportPage")]
  public class VRZoneReportObservationXML {
    /// <summary>
    /// Excluded from serialization. Only the Notes list built by this setter reaches the XML.
    /// </summary>
    [XmlIgnore]
    public string NotesString {
      get { return _NotesString; }
      // Each assignment replaces the whole Notes list rather than appending to it.
      set {
        _NotesString = value;
        Notes.Clear();
        // "\r\n" comes first so a Windows line break counts as one break, not two. With
        // StringSplitOptions.None, empty lines are kept: "a\r\nb\n\nc" gives four notes: "a", "b",
        // "", "c".
        string[] separators = { "\r\n", "\n", "\r" };
        // A null value leaves Notes empty, while "" yields a single empty note.
        if (NotesString != null) {
          var NoteLines = NotesString.Split(separators, StringSplitOptions.None);
          for (int i = 0; i < NoteLines.Length; i++) {
            string NoteLine = NoteLines[i];
            Notes.Add(new VRZoneReportNote { NoteLine = NoteLine });
          }
        }
      }
    }
    private string _NotesString;
    
    /// <summary>
    /// The header and footer are created here, so the loader can set their fields directly without
    /// a null check.
    /// </summary>
    public VRZoneReportHeader ReportHeader { get; set; } = new VRZoneReportHeader();
    public VRZoneReportFooter ReportFooter { get; set; } = new VRZoneReportFooter();
    public List<VRZoneReportNote> Notes { get; set; } = new List<VRZoneReportNote>();
    public string Acres { get; set; } = "";
    public string AcresGPS { get; set; } = "";
    public string AcresUnitHeading { get; set; } = "";
    public string DateScouted { get; set; } = "";
    public string LandLocation { get; set; } = "";
    public string Crop { get; set; } = "";
    public string Zone1MapPath { get; set; } = "";
    public string Zone2MapPath { get; set; } = "";
    public string Zone3MapPath { get; set; } = "";
    public string Zone4MapPath { get; set; } = "";
    public string Zone5MapPath { get; set; } = "";
    public string VRZoneZone1 { get; set; } = "";
    public string VRZoneZone2 { get; set; } = "";
    public string VRZoneZone3 { get; set; } = "";
    public string VRZoneZone4 { get; set; } = "";
    public string VRZoneZone5 { get; set; } = "";
    public string VRZoneAvg { get; set; } = "";
    public string FieldMapPath { get; set; } = "";
  }
  [XmlType("Report")]
  public class VRZoneReportXML : GenericReport {
    public List<VRZoneReportObservationXML> Pages { get; set; } = new List<VRZoneReportObservationXML>();
    
    /// <summary>
    /// The stylesheet is the embedded VRZoneReport.xsl resource and is not generated, so
    /// xslFileName is left empty.
    /// </summary>
    public VRZoneReportXML() {
      xslFileName = "";
      ReportName = "VRZoneReport";
      xslIsGenerated = false;
      xslFileResources.Add("VRZoneReport/VRZoneReport.xsl");
    }
    /// <summary>
    /// Serializes with the VRZoneReportXML type, so the XmlType names above, such as Report,
    /// ReportPage and Note, are what appear in the output.
    /// </summary>
    public override string toXML() {
      string xml = SerializeObject(typeof(VRZoneReportXML));
      return xml;
    }
  }
}
