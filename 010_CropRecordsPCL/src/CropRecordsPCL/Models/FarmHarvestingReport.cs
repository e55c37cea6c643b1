/*
 * Defines the XML-serializable model for the farm harvesting report: a report holds a header, a
 * footer and a list of farms, each farm holds fields, and each field holds harvesting notes and
 * job changes. Every value is a preformatted string, so the caller formats dates and acreage
 * before filling the model. The constructor points the base report at a bundled XSL resource, and
 * toXML serializes the graph.
 */
using System.Collections.Generic;
using System.Xml.Serialization;
using CropRecordsPCL.Reports;
using RenraTec.Reports;

namespace CropRecordsPCL.Models
{
	public class FarmHarvestingReportHeader
	{
		public string FarmName { get; set; } = "";
		public string FieldName { get; set; } = "";
        public string ConsultantLogo { get; set; } = "";
	}

	public class FarmHarvestingReportFooter
	{
		public string ConsultantInfoLine1 { get; set; } = "";
		public string ConsultantInfoLine2 { get; set; } = "";
        public string DatePrinted { get; set; } = "";
	}

    [XmlType("Farm")]
    public class FarmHarvestingReportFarm
    {
        public string FarmName { get; set; } = "";
        public List<FarmHarvestingReportField> Fields { get; set; } = new List<FarmHarvestingReportField>();
    }
    
    [XmlType("Field")]
    public class FarmHarvestingReportField
    {
        public string FieldName { get; set; } = "";
        public string AcresNominal { get; set; } = "";
        public string HarvestedStatus { get; set; } = "";
        public string HarvestedDate { get; set; } = "";
        public string Crop { get; set; } = "";
        /// <summary>
        /// Both lists start empty, so a field with no notes or changes serializes as empty
        /// elements, not missing ones.
        /// </summary>
        public List<FarmHarvestingReportHarvestingNote> HarvestingNotes { get; set; } = new List<FarmHarvestingReportHarvestingNote>();
        public List<FarmHarvestingReportJobChange> JobChanges { get; set; } = new List<FarmHarvestingReportJobChange>();
    }

    [XmlType("HarvestingNote")]
    public class FarmHarvestingReportHarvestingNote
    {
		public string NoteAuthor { get; set; } = "";
		public string NoteText { get; set; } = "";
		public string NoteDate { get; set; } = "";
    }

    [XmlType("JobChange")]
    public class FarmHarvestingReportJobChange
    {
        public string ChangeString { get; set; } = "";
    }
	
	[XmlType("Report")]
	public class FarmHarvestingReportXML : GenericReport
	{	
		public FarmHarvestingReportHeader ReportHeader { get; set; } = new ();
		public FarmHarvestingReportFooter ReportFooter { get; set; } = new ();
        public List<FarmHarvestingReportFarm> Farms { get; set; } = new ();
		
		public FarmHarvestingReportXML():base()
		{
		    xslFileName = "";
			ReportName = "FarmHarvestingReport";
		    xslIsGenerated = false;
			// Registers the stylesheet resource that renders this XML; xslIsGenerated is false, so
			// that file is used.
			xslFileResources.Add("FarmHarvestingReport/FarmHarvestingReport.xsl");
		}
		
		public override string toXML()
		{
			// Passes its own type so the base serializer sees the derived members.
			return SerializeObject(typeof(FarmHarvestingReportXML));
		}
	}
}
