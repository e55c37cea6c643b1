/*
 * Ten per-zone stability values addressed by 1-based zone.
 */
namespace CropRecordsPCL.Models.CropPlanting.ZoneYields;

public class TenZoneYieldStabilitySet
{
    private double[] _zoneStabilities = new double[10];
    public string YieldUOM { get; }
    
    public double this[int zone]
    {
        // Unguarded read: zone 0 or 11 throws IndexOutOfRangeException, while the setter ignores
        // out-of-range zones.
        get => _zoneStabilities[zone - 1];
        set
        {
            if (zone - 1 < 0) return;
            if (zone - 1 >= _zoneStabilities.Length) return;
            _zoneStabilities[zone - 1] = value;
        }
    }

    public int Length()
    {
        return _zoneStabilities.Length;
    }

    public List<double> ToList()
    {
        return _zoneStabilities.ToList();

    }
}
