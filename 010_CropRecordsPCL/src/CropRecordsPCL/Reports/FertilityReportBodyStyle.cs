/*
 * Holds the fertility report body's font size and column widths as public fields, each width
 * defaulting to 20.
 */
using CropRecordsPCL;
using CropRecordsPCL.Models;
using CropRecordsPCL.Helper;

namespace CropRecordsPCL.Reports
{
	public class FertilityReportBodyStyle
	{
		public string FontSize = "8pt";
		public int FieldNameColumnWidth = 20;
		public int AcresWidth = 20;
		public int CropYearWidths = 20;
		public int BlendWidth = 20;
		public int NPKSWidth = 20;
		public int CostWidth = 20;
	}
}
