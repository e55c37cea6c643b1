using System.Collections.Generic;
using CropRecordsPCL.Reports;

namespace CropRecordsPCL.Models
{
	/// <summary>
	/// Reads the columns and comment of a custom soil test report format from its stored data
	/// (every stored version is read in the V2 shape).
	/// </summary>
	public static class ISoilTestReportFormat_Manager
	{
		public static List<SoilTestReportColumn> ReportColumns(this ISoilTestReportFormat soilTestReportFormat)
		{
			var columns = new List<SoilTestReportColumn>();
			if (soilTestReportFormat?.ISoilTestReportFormat_Data is SoilTestReportFormat_Data_V2 data && data.Columns != null)
			{
				foreach (var column in data.Columns)
				{
					columns.Add(new SoilTestReportColumn(column.ColumnName, column.ColumnDescription, column.ColumnWidth, column.ColumnDisplayFormat, column.ColumnGraphStyle, column.Row));
				}
			}
			return columns;
		}

		public static string GetReportComment(this ISoilTestReportFormat soilTestReportFormat)
		{
			return (soilTestReportFormat?.ISoilTestReportFormat_Data as SoilTestReportFormat_Data_V2)?.ReportComment ?? "";
		}

		/// <summary>
		/// Display format of each column, keyed by the lower-cased column name as the soil test
		/// formatting looks it up.
		/// </summary>
		public static Dictionary<string, string> GetColumnDisplayFormatLookup(ISoilTestReportFormat soilTestReportFormat)
		{
			var lookup = new Dictionary<string, string>();
			foreach (var column in soilTestReportFormat.ReportColumns())
			{
				lookup[column.ColumnName.ToLowerInvariant()] = SoilTestHelper.DetermineNutrientDisplayFormat(column.ColumnName, column.ColumnDisplayFormat);
			}
			return lookup;
		}
	}
}
