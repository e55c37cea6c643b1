/*
 * Ten percentages addressed by 1-based zone number; reading outside 1 to 10 returns 0, and writing
 * outside that range is ignored.
 */
namespace CropRecordsPCL.Models.CropPlanting.ZoneYields;

public class TenZoneYieldPercentOfFieldAverageSet
{
    private double[] _zoneYieldsPcts = new double[10];
    public string YieldUOM { get; }
    
    /// <summary>
    /// Zone 1 maps to slot 0 and zone 10 to slot 9.
    /// </summary>
    public double this[int zone]
    {
        get
        {
            if (zone<1) return 0;
            if (zone>10) return 0;
            return _zoneYieldsPcts[zone - 1];
        }
        set
        {
            if (zone - 1 < 0) return;
            if (zone - 1 >= _zoneYieldsPcts.Length) return;
            _zoneYieldsPcts[zone - 1] = value;
        }
    }

    public int Length()
    {
        return _zoneYieldsPcts.Length;
    }

    public List<double> ToList()
    {
        return _zoneYieldsPcts.ToList();

    }
}
