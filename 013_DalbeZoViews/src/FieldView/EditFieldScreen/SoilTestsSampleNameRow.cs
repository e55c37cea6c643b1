/*
 * A row that pairs a field area with a sample name. Its ListColumn attributes order the columns 1
 * and 2, make both read-only and give SampleName a width of 80.
 */
using CropRecordsClientDB;

namespace DalbeZo.Views.FieldView.EditFieldScreen
{
	public class SoilTestsSampleNameRow : ViewModelBase
	{
		public SoilTestsSampleNameRow(string fieldArea, string sampleName)
		{
			FieldArea = fieldArea;
			SampleName = sampleName;
		}

		[ListColumn(order: 1, IsEditable = false, ReportWidth = -1)]
		public string FieldArea { get; set; }

		[ListColumn(order: 2,
			IsEditable = false, Width = 80, ReportWidth = -1)]
		public string SampleName { get; set; }
	}
}
