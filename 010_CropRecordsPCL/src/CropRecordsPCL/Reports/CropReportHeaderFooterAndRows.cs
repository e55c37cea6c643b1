/*
 * Data classes for a crop report's XML: a page header and footer, a field with its crop-year rows,
 * and three parallel crop-acre types. Their XmlType names (PageHeader, PageFooter, Field, Crop1 to
 * Crop3) become the element names. Every value is held as a preformatted string, and the string
 * properties start as "" rather than null.
 */
using System;
using System.Collections.Generic;
using System.Xml.Serialization;
using CropRecordsPCL.Reports;
using CropRecordsPCL.Models;
using CropRecordsPCL.Helper;
using RenraTec.Reports;




namespace CropRecordsPCL.Reports
{
	#region "Crop reporting XML"

	//The Page Header
	[XmlType("PageHeader")]
	public class CropReportHeader
	{
		public string ConsultantLogo { get; set; } = "";
		public string FarmName { get; set; } = "";
		public string Date { get; set; } = "";
		public string CropReportTitle { get; set; } = "";
		public string ConsultantInfoLine1 { get; set; } = "";
		public string ConsultantInfoLine2 { get; set; } = "";
	}

	//The Page Footer
	[XmlType("PageFooter")]
	public class CropReportFooter
	{
		public string ReportDate { get; set; } = "";
		public string ConsultantInfoLine1 { get; set; } = "";
		public string ConsultantInfoLine2 { get; set; } = "";
	}

	//Fields
	[XmlType("Field")]
	public class CropReportFieldObj
	{
		public string FieldName { get; set; } = "";
		public string LandLocation { get; set; } = "";
		public string Acres { get; set; } = "";
		public string AcresGPS { get; set; } = "";
		public string Notes { get; set; } = "";
		public string ReCroppingRestrictions { get; set; } = "";
		public string Annuals { get; set; } = "";
		public string WinterAnnualsPerennials { get; set; } = "";


		/// <summary>
		/// Starts as an empty list, so rows can be added without a null check.
		/// </summary>
		public List<CropYearRow> CropRows { get; set; } = new List<CropYearRow>();
	}

		//Crop1
		[XmlType("Crop1")]
	public class CropReportCropAcres1 : IComparable<CropReportCropAcres1>
	{

		public string CropName1 { get; set; } = "";
		/// <summary>
		/// Unlike Crop2 and Crop3, the acre values here default to "0", so an unset crop reads as
		/// zero rather than blank.
		/// </summary>
		public string CropAcres1 { get; set; } = "0";
		public string CropAcresGPS1 { get; set; } = "0";

		/// <summary>
		/// Orders by crop name with culture-sensitive string comparison, so sorting puts crops in
		/// name order; a null CropName1 or a null other throws.
		/// </summary>
		public int CompareTo(CropReportCropAcres1 other)
		{
			return CropName1.CompareTo(other.CropName1);
		}
	}

	//Crop2
	[XmlType("Crop2")]
	public class CropReportCropAcres2 : IComparable<CropReportCropAcres2>
	{
		public string CropName2 { get; set; } = "";
		public string CropAcres2 { get; set; } = "";
		public string CropAcresGPS2 { get; set; } = "";

		public int CompareTo(CropReportCropAcres2 other)
		{
			return CropName2.CompareTo(other.CropName2);
		}
	}

	//Crop3
	[XmlType("Crop3")]
	public class CropReportCropAcres3 : IComparable<CropReportCropAcres3>
	{
		public string CropName3 { get; set; } = "";
		public string CropAcres3 { get; set; } = "";
		public string CropAcresGPS3 { get; set; } = "";

		/// <summary>
		/// Explicit implementation: it is callable only through
		/// IComparable&lt;CropReportCropAcres3&gt;, which the default comparer used by List.Sort
		/// calls.
		/// </summary>
		int IComparable<CropReportCropAcres3>.CompareTo(CropReportCropAcres3 other)
		{
			return CropName3.CompareTo(other.CropName3);
		}
	}

	#endregion
}
