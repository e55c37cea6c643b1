/*
 * Accumulates acre-weighted yields per zone from many zone-yield records and returns per-zone
 * averages. Each accepted record adds its acres to its zone's area total, and adds acres times
 * average yield to its zone's quantity total. Zone numbers 1 to 10 map to slots 0 to 9.
 * GetTenZoneYieldSet divides each quantity total by its area total, which gives an area-weighted
 * mean. State lives in the instance, so one instance serves one averaging run.
 */
using CropRecordsPCL.Models.CropPlanting.ZoneYields;

namespace CropRecordsPCL.Models.CropPlanting.CropPlantingZoneYield;

public class ICropPlantingZoneYieldAverageCalculator
{
    public double[] TotalArea { get; private set; } = new double[10];
    public double[] TotalYieldQuantity { get; private set; } = new double[10];
    
    public string YieldUnit { get; private set; } = "";
    
    public void AddICropPlantingZoneYields(IEnumerable<ICropPlantingZoneYield> cropPlantingZoneYields)
    {
        if (cropPlantingZoneYields == null) return;
        foreach (var cro in cropPlantingZoneYields)
        {
            AddICropPlantingZoneYield(cro);
        }
    }

    // Same yield units for all adds
    public bool AddICropPlantingZoneYield(ICropPlantingZoneYield cropPlantingZoneYield)
    {
        if (cropPlantingZoneYield == null) return false;
        // An empty unit marks that nothing has been added yet, and the first non-null record fixes
        // it. This happens before the zone check, so a record that is then rejected for its zone
        // still sets the unit.
        if (YieldUnit == "")
        {
            YieldUnit = cropPlantingZoneYield.YieldUnit;
        }
        if (YieldUnit != (cropPlantingZoneYield.YieldUnit)) return false;
        // A zone of "3" gives slot 2. TryParse sets zoneInt to 0 on failure, so text that is not a
        // number, "0" and "11" give -1 or 10 and are rejected below.
        var zoneIx = ConvertZoneStringToIndex(cropPlantingZoneYield.Zone);
        if (zoneIx < 0) return false;
        if (zoneIx > 9) return false;
        TotalArea[zoneIx] += cropPlantingZoneYield.ZoneAcres;
        TotalYieldQuantity[zoneIx] += CalculateYieldQuantity(cropPlantingZoneYield.ZoneAcres, cropPlantingZoneYield.YieldAverage);
        return true;
    }

    public TenZoneYieldSet GetTenZoneYieldSet()
    {
        var tenZoneYieldSet = new TenZoneYieldSet(YieldUnit);
        for (int i = 0; i < 10; i++)
        {
            // Example: 10 acres at 50 plus 30 acres at 70 in one zone give 2600 divided by 40,
            // which is 65. A zone with no acres gives 0/0, which is NaN for doubles.
            tenZoneYieldSet[i] = TotalYieldQuantity[i] / TotalArea[i];
        }
        
        return tenZoneYieldSet;
    }
    
    private double CalculateYieldQuantity(double zoneAcres, double averageYield)
    {
        return zoneAcres * averageYield;
    }

    private int ConvertZoneStringToIndex(string zone)
    {
        var zoneInt = -1;
        int.TryParse(zone, out zoneInt);
        var zoneIndex = zoneInt - 1;
        return zoneIndex;
    }
    }
