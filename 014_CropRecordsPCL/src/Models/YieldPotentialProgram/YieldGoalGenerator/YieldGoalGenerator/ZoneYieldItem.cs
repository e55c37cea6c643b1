/*
 * Records one zone's yield for one year beside its planting's area-weighted average; the
 * constructor takes the zone yield first.
 */
namespace CropRecordsPCL.Models.YieldPotentialProgram.YieldGoalGenerator.YieldGoalGenerator;

public readonly struct ZoneYieldItem
{
    public readonly double TotalAverageYield;
    public readonly int Year;
    public readonly double ZoneYield;

    public ZoneYieldItem(double yield, double totalAverageYield, int year)
    {
        TotalAverageYield = totalAverageYield;
        Year = year;

        ZoneYield = yield;
    }
}
