/*
 * One column of the actual-versus-target chart: a metric label with its actual and target values,
 * both plotted against the same y axis.
 */
namespace CropRecordsPCL.Models.YieldPotentialProgram.YPPCharts.ActualVsTargetByMetricChart;

public class ActualVsTargetByMetricItem
{
    public string Metric { get; set; }
    
    public double Actual  { get; set; }
    
    public double Target { get; set; }

    public ActualVsTargetByMetricItem(string metric, double actual, double target)
    {
        Metric = metric;
        Actual = actual;
        Target = target;
    }
}
