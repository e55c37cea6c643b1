/*
 * Ten per-zone yields with a unit, addressed by 0-based index. Unlike the 1-based stability and
 * percent sets, this set is read with indices 0 to 9.
 */
namespace CropRecordsPCL.Models.CropPlanting.ZoneYields;

public class TenZoneYieldSet
{
    private readonly double[] _zoneYields;
    public string YieldUOM { get; }
    
    public TenZoneYieldSet(string yieldUom)
    {
        YieldUOM = yieldUom;
        _zoneYields = new double[10];
    }

    public double this[int index]
    {
        // The getter has no range check, so an index of -1 or 10 throws IndexOutOfRangeException,
        // while the setter silently ignores it.
        get => _zoneYields[index];
        set
        {
            if (index <0) return;
            if (index >=_zoneYields.Length) return;
            _zoneYields[index] = value;
        }
    }
    
    public int Length()
    {
        return _zoneYields.Length;
    }

    public List<double> ToList()
    {
        return _zoneYields.ToList();
    }
}
