/*
 * Groups swat maps into a report for a farm and farm contact, dated by a long. Each
 * ISwatMapReportField joins one report to one map by ID. The report lists them through
 * IGetSwatMapReportFields, whose flag chooses whether obsolete rows are included.
 */
using System;
using System.Collections.Generic;

namespace CropRecordsPCL.Models
{
	// IMPLEMENTED in 1.4.15+
	public interface ISwatMapReport
	{
		string Description { get; set; }
		IFarmContact IFarmContact { get; set; }
		Guid FarmContactID { get; set; }
		Guid FarmID { get; set; }
		long ReportDateTicks { get; set; }
		Guid SwatMapReportID { get; set; }

		void Delete();
		void Delete(bool AddRevision);
		Guid RowID();
		void Save();

		List<ISwatMapReportField> IGetSwatMapReportFields(bool includeObsolete);
	}

	// IMPLEMENTED in 1.4.15+
	public interface ISwatMapReportField
	{
		Guid SwatMapID { get; set; }
		Guid SwatMapReportFieldID { get; set; }
		Guid SwatMapReportID { get; set; }

		void Delete();
		void Delete(bool AddRevision);
		Guid RowID();
		void Save();
		ISwatMap ISwatMap { get; set; }
	}

}
