using System;
using System.Linq;

namespace CropRecordsPCL.Models
{
	// 2.12.0
	public interface ISprayReport
	{
		IFarmContact ICreatedByFarmContact { get; set; }
		Guid CreatedByFarmContactID { get; set; }
		string Description { get; set; }
		IFarm IFarm { get; set; }
		Guid FarmID { get; set; }
		DateTime HerbicideSummaryReportDate { get; set; }
		string HerbicideSummaryReportPath { get; set; }
		/// <summary>
		/// Each report kind has its own date, path and status, so each is built and tracked apart.
		/// </summary>
		int HerbicideSummaryReportStatus { get; set; }
		DateTime HerbicideUsedReportDate { get; set; }
		string HerbicideUsedReportPath { get; set; }
		int HerbicideUsedReportStatus { get; set; }
		/// <summary>
		/// Zero means not yet issued to the cert company; otherwise the database timestamp of
		/// issue.
		/// </summary>
		int Issued { get; set;}  // Zero if it hasnt been issued to cert company, value is timestamp from database of when it was
		/// <summary>
		/// Only marks the report as printed; the PDF locations are not held here.
		/// </summary>
		bool Printed { get; set; }  //v 2.25.1.0 added for cert companies to mark reports as printed.  PDF locations are defined elsewhere.
		/// <summary>
		/// Set by cert companies to release the report to the web.
		/// </summary>
		bool ReleasedToWeb { get; set; }  //2.40.1.0 added for certcompanies to be able to release reports to the web
		DateTime SprayReportDate { get; set; }
		Guid SprayReportID {get;set;}
		string SprayReportPath { get; set; }
		int SprayReportStatus { get; set; }
		bool Delete();
		void Delete(bool AddRevision);
		bool Reload();
		Guid RowID();
		bool Save();

	}
}
