/*
 * Defines the XML shape of the farm spraying report. The report nests farms, then fields, then
 * notes, job changes, spray operations, spray jobs and totals, and the XSL resource registered in
 * the constructor renders that tree. XmlType attributes set the element names. ShouldSerialize
 * methods leave empty lists out of the output. Spray jobs carry numeric sort keys that define
 * their order through CompareTo.
 */
using System;
using System.Collections.Generic;
using System.Xml.Serialization;
using CropRecordsPCL.Models;
using RenraTec.Reports;

namespace CropRecordsPCL.Reports
{

	/// <summary>
	/// The root element is named "Report", as in the other report types.
	/// </summary>
	[XmlType ("Report")]
    public class FarmSprayingReportXML : GenericReport
    {
        public FarmSprayingReportHeader ReportHeader { get; set; } = new FarmSprayingReportHeader();
        public FarmSprayingReportFooter ReportFooter { get; set; } = new FarmSprayingReportFooter();
        public List<FarmSprayingReportFarm> Farms { get; set; } = new List<FarmSprayingReportFarm>();

        public FarmSprayingReportXML ()
        {
            xslFileName = "";
            ReportName = "FarmSprayingReport";
			xslIsGenerated = false;
			// The report is rendered with this embedded stylesheet resource; no stylesheet file
			// name is set.
			xslFileResources.Add ( "FarmSprayingReport/FarmSprayingReport.xsl" );
		}
        
        public override string toXML ()
		{
            return SerializeObject(typeof (FarmSprayingReportXML));
		}

	}

	[XmlType ("Farm")]
    public class FarmSprayingReportFarm
    {
        public string FarmName { get; set; } = "";
        public List<FarmSprayingReportField> Fields { get; set; } = new List<FarmSprayingReportField>();
        /// <summary>
        /// Farm-level totals use their own "FarmSprayTotal" element, while field-level totals below
        /// use "SprayTotal", even though both carry the same three fields.
        /// </summary>
        public List<FarmSprayingReportFarmSprayTotal> FarmSprayTotals { get; set; } = new List<FarmSprayingReportFarmSprayTotal>();
    }

	[XmlType ("FarmSprayTotal")]
    public class FarmSprayingReportFarmSprayTotal
    {
        public string ProductName { get; set; } = "";
        public string Total {get;set;} = "";
        public string Unit { get; set; } = "";
    }

	[XmlType ("Field")]
    public class FarmSprayingReportField
    {
        public string FieldName { get; set; } = "";
        public string AcresNominal { get; set; } = "";
        public string SeededStatus { get; set; } = "";
        public string SeededDate { get; set; } = "";
        public string Crop { get; set; } = "";
        /// <summary>
        /// ProductTotallerCollection has no ShouldSerialize method, so it is written even when
        /// empty. Its items are structs holding a numeric Total.
        /// </summary>
        public List<FarmSprayingReportProductTotal> ProductTotallerCollection { get; set; } = new List<FarmSprayingReportProductTotal>();
        public List<FarmSprayingReportSprayingNote> SprayingNotes { get; set; } = new List<FarmSprayingReportSprayingNote>();
        public List<FarmSprayingReportJobChange> JobChanges { get; set; } = new List<FarmSprayingReportJobChange>();
        public List<FarmSprayingReportSprayOperation> SprayOperations { get; set; } = new List<FarmSprayingReportSprayOperation>();
        public List<FarmSprayingReportSprayJob> SprayJobs { get; set; } = new List<FarmSprayingReportSprayJob>();
        public List<FarmSprayingReportFieldSprayTotal> SprayTotals { get; set; } = new List<FarmSprayingReportFieldSprayTotal>();

		/// <summary>
		/// XmlSerializer calls a public ShouldSerializeX method for a property X and skips the
		/// element when it returns false. Each method here leaves out a list that has no items.
		/// </summary>
		public bool ShouldSerializeSprayingNotes ()
		{
			return SprayingNotes.Count > 0;
		}

		public bool ShouldSerializeJobChanges ()
		{
			return JobChanges.Count > 0;
		}

		public bool ShouldSerializeSprayOperations ()
		{
			return SprayOperations.Count > 0;
		}

		public bool ShouldSerializeSprayJobs ()
		{
			return SprayJobs.Count > 0;
		}

		public bool ShouldSerializeSprayTotals ()
		{
			return SprayTotals.Count > 0;
		}
	}
	
	[XmlType ("SprayingNote")]
    public class FarmSprayingReportSprayingNote
    {
        public string NoteAuthor { get; set; } = "";
        public string NoteText { get; set; } = "";
        public string NoteDate { get; set; } = "";
    }

	[XmlType ("JobChange")]
    public class FarmSprayingReportJobChange
	{
		public string ChangeString { get; set; } = "";
	}

	[XmlType ("SprayOperation")]
    public class FarmSprayingReportSprayOperation
	{
		public string SprayedBy { get;set;} = "";
		public string Notes { get;set;} = "";
		public string Acres { get;set;} = "";
		public string DateSprayed { get;set;} = "";
		/// <summary>
		/// OrderAcres and SortOrderTicks are public read/write properties, so they appear in the
		/// XML alongside the display strings.
		/// </summary>
		public double OrderAcres { get;set;}
		public long SortOrderTicks { get;set;}
		public List<FarmSprayingReportSpray> Sprays { get; set; } = new List<FarmSprayingReportSpray>();

        public bool ShouldSerializeSprays()
		{
			return Sprays.Count > 0;
		}

	}

	[XmlType ("SprayJob")]
    public class FarmSprayingReportSprayJob : IComparable<FarmSprayingReportSprayJob>
	{
        public string RecommendedBy { get; set; } = "";
        public string Notes { get; set; } = "";
        public string Acres { get; set; } = "";
        public string DateRecommended { get; set; } = "";
        public string Window { get; set; } = "";
        public string SprayJobPriority { get; set; } = "";
        public List<FarmSprayingReportSpray> SprayJobSprays { get; set; } = new List<FarmSprayingReportSpray>();
        public List<FarmSprayingReportSprayOperation> SprayJobOperations { get; set; } = new List<FarmSprayingReportSprayOperation>();

        /// <summary>
        /// Priority, SortOrder and WorkOrderDateTicks are sort keys for CompareTo, and are also
        /// serialized.
        /// </summary>
        public int Priority { get; set; }
		public long SortOrder { get; set; }
		public long WorkOrderDateTicks { get; set; }

		public bool ShouldSerializeSprayJobSprays ()
		{
			return SprayJobSprays.Count > 0;
		}

        public bool ShouldSerializeSprayJobOperations()
		{
			return SprayJobOperations.Count > 0;
		}

		/// <summary>
		/// Jobs sort by higher Priority first, then higher SortOrder, then earlier
		/// WorkOrderDateTicks. For example, priority 2 comes before priority 1, and with equal
		/// priority and SortOrder, the job with smaller ticks comes first.
		/// </summary>
		public int CompareTo (FarmSprayingReportSprayJob that)
		{
			int compare = -1 * Priority.CompareTo(that.Priority);
			if (compare == 0) {
				compare = -1 * SortOrder.CompareTo (that.SortOrder);
				if (compare == 0) {
					compare = (this.WorkOrderDateTicks).CompareTo (that.WorkOrderDateTicks);
				}
			}
			return compare;
		}

	}

	[XmlType ("Spray")]
    public class FarmSprayingReportSpray
    {
        public string Product { get; set; } = "";
        public string Rate { get; set; } = "";
        public string RateType { get; set; } = "";
        /// <summary>
        /// The value is always built from Rate and RateType. For example, "1.5" and "L/ac" give
        /// "1.5 L/ac". The setter ignores its value and exists so that XmlSerializer, which writes
        /// only public read/write properties, includes this property.
        /// </summary>
        public string RateAndRateType
        {
			get { return "" + this.Rate + " " + this.RateType; }
			set {  }
		}

        public string SprayNote { get; set; } = "";
	}

	[XmlType ("SprayTotal")]
	public class FarmSprayingReportFieldSprayTotal
	{
		public string ProductName { get; set; } = "";
		public string Total {get;set;} = "";
		public string Unit { get; set; } = "";
	}

	/// <summary>
	/// A value type with no XmlType attribute, so its element name comes from the type name. Total
	/// stays a double here, while the spray total classes hold it as text.
	/// </summary>
	public struct FarmSprayingReportProductTotal
    {
        public FarmSprayingReportProductTotal(string productName, double total, string unit)
        {
            ProductName = productName;
            Total = total;
            Unit = unit;
        }

        public string ProductName { get; set; }
        public double Total { get; set; }
        public string Unit { get; set; }
    }

    public class FarmSprayingReportHeader
    {
        public string FarmName { get; set; } = "";
        public string FieldName { get; set; } = "";
        public string ConsultantLogo { get; set; } = "";
    }

    public class FarmSprayingReportFooter
    {
        public string ConsultantInfoLine1 { get; set; } = "";
        public string ConsultantInfoLine2 { get; set; } = "";
        public string DatePrinted { get; set; } = "";
    }

}
