/*
 * Links a spray report to a stored file through FileReferenceID, with farm, farm contact, report
 * date and a ReportType string naming which kind of PDF it is.
 */
using System;

namespace CropRecordsPCL.Models
{
	// 2.12.0  IMPLEMENTED V 1.2.15+ PDF reports
	public interface ISprayReportPDF
	{
		Guid FarmContactID { get; set; }
		Guid FarmID { get; set; }
		Guid FileReferenceID { get; set; }
		DateTime ReportDate { get; set; }
		string ReportType { get; set; } //SprayReport/Environmental/URLSiteGeneric/URLSprayApp
		Guid SprayReportID { get; set; }
		Guid SprayReportPDFID { get; set; }

		void Delete();
		void Delete(bool AddRevision);
		Guid RowID();
		void Save();
	}

}
