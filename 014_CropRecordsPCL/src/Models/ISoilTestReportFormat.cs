/*
 * Declares a soil test report format belonging to a contact, with description and format text, an
 * obsolete flag and a SoilTestReportFormat_Data object; its Save and Delete return nothing.
 */
using System;
using CropRecordsPCL.Reports;



namespace CropRecordsPCL.Models
{
	// IMPLEMENTED in version 1.03.03.01+
	public interface ISoilTestReportFormat
	{
		Guid ContactID { get; set; }
		string Description { get; set; }
		string Format { get; set; }
		bool Obsolete { get; set; }
		SoilTestReportFormat_Data ISoilTestReportFormat_Data { get; set; }
		Guid SoilTestReportFormatID { get; set; }

		void Delete();
		void Delete(bool AddRevision);
		bool Reload();
		Guid RowID();
		void Save();
		string ToString();
	}
}
