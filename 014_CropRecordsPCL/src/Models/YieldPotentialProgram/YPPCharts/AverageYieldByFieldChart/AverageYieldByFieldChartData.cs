/*
 * Holds crop-keyed lists of per-field average yields, plus the chart titles, and answers the
 * sizing questions a chart drawer needs: whether anything is plottable, the peak value, the
 * longest field and crop labels, and the total item count. Call IsValid first, because the other
 * queries assume a non-null dictionary.
 */
using System.Linq;

namespace CropRecordsPCL.Models.YieldPotentialProgram.YPPCharts.AverageYieldByFieldChart;

public class AverageYieldByFieldChartData
{
	public IReadOnlyDictionary<string, List<AverageYieldByFieldItem>> Data { get; set; }
	public string Title { get; set; }
	public string SubTitle { get; set; }
	public string XAxisTitle { get; set; }
	public string YAxisTitle { get; set; }

	/// <summary>
	/// The y-axis title comes before the x-axis title in this parameter list.
	/// </summary>
	public AverageYieldByFieldChartData(IReadOnlyDictionary<string, List<AverageYieldByFieldItem>> data, string title, string subTitle, string yAxisTitle, string xAxisTitle)
	{
		Data = data;
		Title = title;
		SubTitle = subTitle;
		XAxisTitle = xAxisTitle;
		YAxisTitle = yAxisTitle;
	}

	public bool IsValid()
	{
		return Data is { Count: > 0 } && Data.Values.Any(x => x.Count > 0);
	}

	public double GetLargestValue()
	{
		// Flattens every crop's list into one sequence. Max throws when there are no items at all,
		// and IsValid rules that case out.
		return Data.Values.SelectMany(x => x).Max(x => x.Value);
	}

	public string GetLongestFieldName()
	{
		string longestFieldName = "";
		foreach (var kvp in Data)
		{
			foreach (AverageYieldByFieldItem averageYieldByFieldItem in kvp.Value)
			{
				string field = averageYieldByFieldItem.Field;
				if(field.Length > longestFieldName.Length)
					longestFieldName = field;
			}
		}

		return longestFieldName;
	}

	public string GetLongestCropName()
	{
		string longestCropName = "";

		foreach (var kvp in Data)
		{
			string crop = kvp.Key;
			if (crop.Length > longestCropName.Length)
				longestCropName = crop;
		}

		return longestCropName;
	}

	public float GetValueCount()
	{
		return Data.Values.Sum(x => x.Count);
	}
}

public readonly struct AverageYieldByFieldItem(string field, double value)
{
	public readonly string Field = field;
	public readonly double Value = value;
}
