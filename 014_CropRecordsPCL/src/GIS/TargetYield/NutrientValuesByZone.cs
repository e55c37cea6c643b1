/*
 * Holds one nutrient value per zone behind a 1-based indexer. Out-of-range reads give 0 and
 * out-of-range writes are ignored. The default has ten zones, all 0.
 */
namespace CropRecordsPCL.GIS.TargetYield;

public class NutrientValuesByZone
{
    private readonly double[] _nutrientValues;

    public NutrientValuesByZone()
    {
        _nutrientValues = new double[10];
    }

    public NutrientValuesByZone(double[] nutrientValues)
    {
        // The given array is stored, not copied, so later writes through either reference are seen
        // by both. The zone count follows that array's length.
        _nutrientValues = nutrientValues;
    }

    /// <summary>
    /// ZoneNumber is 1 based. First element of array is zone 1, last element is zone 10
    /// </summary>
    /// <param name="zoneNumber"></param>
    public double this[int zoneNumber]
    {
        get
        {
            // Zone 0, negative zones and zones past the array's length read as 0, the same value
            // as an unset zone.
            if (zoneNumber < 1)
            {
                return 0;
            }
            if (zoneNumber > _nutrientValues.Length)
            {
                return 0;
            }
            return _nutrientValues[zoneNumber - 1];
        }
        set
        {
            if (zoneNumber < 1)
            {
                return;
            }
            if (zoneNumber > _nutrientValues.Length)
            {
                return;
            }
            _nutrientValues[zoneNumber - 1] = value;
        }
    }

    public int Length => _nutrientValues.Length;

    public List<double> ToList()
    {
        return _nutrientValues.ToList();
    }
}
