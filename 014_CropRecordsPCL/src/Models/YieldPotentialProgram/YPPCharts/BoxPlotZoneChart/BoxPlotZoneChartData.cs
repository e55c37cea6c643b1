namespace CropRecordsPCL.Models.YieldPotentialProgram.YPPCharts.BoxPlotZoneChart;

public class BoxPlotZoneChartData
{
	public IReadOnlyDictionary<string, List<double>> Data { get; set; }
	public string Title { get; set; }
	public string SubTitle { get; set; }
	public string XAxisTitle { get; set; }
	public string YAxisTitle { get; set; }

	public BoxPlotZoneChartData(string title, string subTitle, string xAxisTitle, string yAxisTitle, IReadOnlyDictionary<string, List<double>> data)
	{
		Title = title;
		SubTitle = subTitle;
		XAxisTitle = xAxisTitle;
		YAxisTitle = yAxisTitle;
		Data = data;
	}

	/// <summary>
	/// Valid only when at least one zone has a value. Zones with empty lists still pass; the
	/// generator leaves them out of the axis range and draws no box for them.
	/// </summary>
	public bool IsValid()
	{
		if (Data == null || Data.Count == 0)
			return false;

		if (Data.All(x => x.Value.Count == 0))
			return false;

		return true;
	}
}
