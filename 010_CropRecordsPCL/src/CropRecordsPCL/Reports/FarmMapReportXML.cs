/*
 * Holds the data of a farm map report: header, footer, a list of notes, six comment lines, the map
 * image path, and acreage strings with their unit heading. The constructor registers the
 * FarmMapReport XSL resource, and toXML serializes the object by its own concrete type. Nothing in
 * this class fills the values.
 */
using System.Collections.Generic;
using System.Xml.Serialization;
using RenraTec.Reports;

namespace CropRecordsPCL.Reports
{
	[XmlType ("Report")]
    public class FarmMapReportXML : GenericReport
	{
		public FarmMapReportHeader ReportHeader { get; set; } = new FarmMapReportHeader ();
		public FarmMapReportFooter ReportFooter { get; set; } = new FarmMapReportFooter ();

		/// <summary>
		/// Plain string form of the notes, separate from the FarmMapNotes list below.
		/// </summary>
		[field: XmlIgnore]
		public string FarmMapNotesString { get; set; } = "";

		public List<FarmMapNote> FarmMapNotes { get; set; } = new List<FarmMapNote> ();

		public string CommentsLine1 { get; set; } = "";
		public string CommentsLine2 { get; set; } = "";
		public string CommentsLine3 { get; set; } = "";
		public string CommentsLine4 { get; set; } = "";
		public string CommentsLine5 { get; set; } = "";
		public string CommentsLine6 { get; set; } = "";
		public string FarmMapPath { get; set; } = "";
		public string Acres { get; set; } = "";
		public string AcresGPS { get; set; } = "";
		public string AcresUnitHeading { get; set; } = "";

        public FarmMapReportXML ()
        {
			xslFileName = "";
            ReportName = "FarmMapReport";
			xslIsGenerated = false;
			xslFileResources.Add ( "FarmMapReport/FarmMapReport.xsl" );
		}

        public override string toXML()
        {
			return SerializeObject (typeof(FarmMapReportXML));
		}

	}

}
