namespace CropRecordsPCL.WaterModel;

/// <summary>
/// One water model value per zone, read by zone number (1 is the first value).
/// </summary>
public class WaterModelValuesCollection
{
    private readonly double[] _zoneValues;

    public WaterModelValuesCollection(double[] zoneValues)
    {
        _zoneValues = zoneValues;
    }

    public double this[int zoneNumber] => _zoneValues[zoneNumber - 1];
}
