/*
 * Holds one zone's output: its target yield, with the benchmark zone's Distribution and Max
 * carried along; the constructor takes target second.
 */
namespace CropRecordsPCL.Models.YieldPotentialProgram.YieldGoalGenerator.Generator;

public class YieldTarget
{
    public YieldTarget(int zone, double target, double distribution, double max)
    {
        this.Zone = zone;
        this.Distribution = distribution;
        this.Max = max;
        this.Target = target;
    }

    public int Zone { get; init; }

    public double Distribution { get; set; }

    public double Max { get; set; }

    public double Target { get; set; }
}
