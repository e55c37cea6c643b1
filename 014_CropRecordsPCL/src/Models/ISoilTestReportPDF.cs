/*
 * Links a soil test report to a stored file through FileReferenceID, recorded per farm and farm
 * contact with a report date.
 */
using System;


namespace CropRecordsPCL.Models
{
	// IMPLEMENTED In version 1.03.03.01+
	public interface ISoilTestReportPDF
	{
		Guid FarmContactID { get; set; }
		Guid FarmID { get; set; }
		Guid FileReferenceID { get; set; }
		DateTime ReportDate { get; set; }
		Guid SoilTestReportID { get; set; }
		Guid SoilTestReportPDFID { get; set; }

		void Delete();
		void Delete(bool AddRevision);
		Guid RowID();
		void Save();
	}
}
