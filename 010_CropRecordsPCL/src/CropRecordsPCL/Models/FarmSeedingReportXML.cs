/*
 * Defines the XML data model for the farm seeding report. The root is serialized as Report and
 * holds a header, a footer and a list of farms, each with field rows giving seeding status, date,
 * crop, notes and job changes. The constructor names the report and registers a bundled XSL
 * resource path. toXML serializes the object graph through the base class. Every string starts
 * empty and every list starts allocated, so unset values appear as empty elements instead of being
 * dropped by XmlSerializer.
 */
using CropRecordsPCL.Helper;
using CropRecordsPCL.Models.FieldWorkOrder.FieldOperation;
using System.Xml.Serialization;

namespace CropRecordsPCL.Models
{
    [XmlType("Report")]
    public class FarmSeedingReportXML : RenraTec.Reports.GenericReport
    {
        public FarmSeedingReportHeader ReportHeader { get; set; } = new FarmSeedingReportHeader();
        public FarmSeedingReportFooter ReportFooter { get; set; } = new FarmSeedingReportFooter();
        public List<FarmSeedingReportFarm> Farms { get; set; } = new List<FarmSeedingReportFarm>();

        public FarmSeedingReportXML()
        {
            xslFileName = "";
            ReportName = "FarmSeedingReport";
            xslIsGenerated = false;

            xslFileResources.Add("FarmSeedingReport/FarmSeedingReport.xsl");
        }

        public override string toXML()
        {
            return SerializeObject(typeof(FarmSeedingReportXML));
        }
    }


    /// <summary>
    /// XmlType makes each item of a List&lt;FarmSeedingReportFarm&gt; serialize as a Farm element.
    /// The Field, JobChange and SeedingNote types below work the same way inside their own lists.
    /// </summary>
    [XmlType("Farm")]
    public class FarmSeedingReportFarm
    {
        public string FarmName { get; set; } = "";
        public List<FarmSeedingReportField> Fields { get; set; } = new List<FarmSeedingReportField>();
    }

    [XmlType("Field")]
    public class FarmSeedingReportField
    {
        public string FieldName { get; set; } = "";
        public string AcresNominal { get; set; } = "";
        public string SeededStatus { get; set; } = "";
        public string SeededDate { get; set; } = "";
        public string Crop { get; set; } = "";

        public List<FarmSeedingReportSeedingNote> SeedingNotes { get; set; } = new List<FarmSeedingReportSeedingNote>();
        public List<FarmSeedingReportJobChange> JobChanges { get; set; } = new List<FarmSeedingReportJobChange>();
    }

    [XmlType("JobChange")]
    public class FarmSeedingReportJobChange
    {
        public string ChangeString { get; set; } = "";
    }

    [XmlType("SeedingNote")]
    public class FarmSeedingReportSeedingNote
    {
        public string NoteAuthor { get; set; } = "";
        public string NoteText { get; set; } = "";
        public string NoteDate { get; set; } = "";
    }

    /// <summary>
    /// The footer and header carry no XmlType. Each appears as a single element named after its
    /// property, ReportFooter or ReportHeader.
    /// </summary>
    public class FarmSeedingReportFooter
    {
        public string ConsultantInfoLine1 { get; set; } = "";
        public string ConsultantInfoLine2 { get; set; } = "";
        public string DatePrinted { get; set; } = "";
    }

    public class FarmSeedingReportHeader
    {
        public string FarmName { get; set; } = "";
        public string FieldName { get; set; } = "";
        public string ConsultantLogo { get; set; } = "";

    }
}
