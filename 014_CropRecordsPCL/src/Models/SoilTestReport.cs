/*
 * Declares a soil test report for a farm and farm contact, dated and described, with its data held
 * as a JSON string plus a version string and format text. Each ISoilTestReportField joins one
 * report to one field by ID, and the report lists them through ISoilTestReportFields().
 */
using System;
using System.Collections.Generic;



namespace CropRecordsPCL.Models
{
	// IMPLEMENTED In version 1.03.03.01+
	public interface ISoilTestReport
	{
		string Description { get; set; }
		IFarm IFarm { get; set; }
		Guid FarmContactID { get; set; }
		Guid FarmID { get; set; }
		string Format { get; set; }
		/// <summary>
		/// Report contents travel as JSON text, with ReportDataVersion kept beside them so readers
		/// can tell which layout they hold.
		/// </summary>
		string ReportDataJSON { get; set; }
		string ReportDataVersion { get; set; }
		DateTime ReportDate { get; set; }
		Guid SoilTestReportID { get; set; }

		bool Delete();
		/// <summary>
		/// Delete() returns bool but this overload returns nothing, so only the first reports
		/// success.
		/// </summary>
		void Delete(bool AddRevision);
		bool Load(Guid SoilTestReportIDToLoad);
		bool Reload();
		Guid RowID();
		bool Save();

		List<ISoilTestReportField> ISoilTestReportFields();
	}

	// IMPLEMENTED In version 1.03.03.01+
	public interface ISoilTestReportField
	{
		IField IField { get; set; }
		Guid FieldID { get; set; }
		Guid SoilTestReportFieldID { get; set; }
		Guid SoilTestReportID { get; set; }

		bool Delete();
		bool Delete(bool AddRevision);
		bool Load(Guid SoilTestReportFieldIDToLoad);
		Guid RowID();
		bool Save();
	}
}
