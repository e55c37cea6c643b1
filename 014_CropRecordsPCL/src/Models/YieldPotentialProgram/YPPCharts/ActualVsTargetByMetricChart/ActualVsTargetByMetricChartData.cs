/*
 * Holds the items and text labels for the actual-versus-target bar chart, and answers the two
 * questions the generator asks before drawing: whether there is anything to plot and how large the
 * largest plotted value is.
 */
using System;
using System.Collections.Generic;

namespace CropRecordsPCL.Models.YieldPotentialProgram.YPPCharts.ActualVsTargetByMetricChart;

public class ActualVsTargetByMetricChartData
{
    public IReadOnlyList<ActualVsTargetByMetricItem> Data { get; set; }
    public string Title { get; set; }

    public string SubTitle { get; set; }

    public string ActualTitle { get; set; }

    public string TargetTitle { get; set; }

    public string XAxisTitle { get; set; }

    public string YAxisTitle { get; set; }

    public ActualVsTargetByMetricChartData(IReadOnlyList<ActualVsTargetByMetricItem> data, string title, string subTitle, 
        string actualTitle, string targetTitle, string yAxisTitle, string xAxisTitle)
    {
        Data = data;
        SubTitle = subTitle;
        Title = title;
        XAxisTitle = xAxisTitle;
        ActualTitle = actualTitle;
        TargetTitle = targetTitle;
        YAxisTitle = yAxisTitle;
    }

    /// <summary>
    /// True only when Data is non-null and holds at least one item. DrawChart checks this first,
    /// because the foreach in GetLargestValue would throw on a null list.
    /// </summary>
    public bool IsValid()
    {
        return Data is { Count: > 0 };
    }

    /// <summary>
    /// Scans both Actual and Target of every item, so a target above every actual still sets the
    /// axis top. An empty list returns double.MinValue.
    /// </summary>
    public double GetLargestValue()
    {
        double largest = double.MinValue;
        foreach (ActualVsTargetByMetricItem item in Data)
        {
            largest = Math.Max(largest, item.Actual);
            largest = Math.Max(largest, item.Target);
        }

        return largest;
    }
}
