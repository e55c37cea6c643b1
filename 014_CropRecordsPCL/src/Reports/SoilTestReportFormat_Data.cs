/*
 * Report data that carries a FormatVersion string and can render itself as JSON text.
 */
using CropRecordsPCL.Models;
using NodaTime;

namespace CropRecordsPCL.Reports
{
	public interface SoilTestReportFormat_Data
	{
		string FormatVersion { get; set; }

		public string ToJson();
	}
}
