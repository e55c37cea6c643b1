/*
 * For one farm, crop and crop year, collects the plantings that include a variety of that crop. It
 * feeds each planting's ten-zone yields into a fresh averager and wraps the area-weighted result
 * together with the crop. The repository is the only field, and each Calculate call builds its own
 * averager, so no totals carry over between calls.
 */
using CropRecordsPCL.Models.CropPlanting.CropPlantingZoneYield;

namespace CropRecordsPCL.Models.CropPlanting.ZoneYields;
[SRDISingleton]
public class FarmAverageTenZoneYieldsForCropCalculator
{
    private readonly IFarmRepository _farmRepository;
    public FarmAverageTenZoneYieldsForCropCalculator(IFarmRepository farmRepository)
    {
        _farmRepository = farmRepository;
    }
    
    public FarmAverageTenZoneYieldsSetForCrop Calculate(IFarm farm, ICrop crop, int cropYear)
    {
        var cropPlantingsForFarmAndCrop = GetCropPlantingsForFarmAndCrop(farm, crop, cropYear);
        // A new averager per call keeps totals from earlier calls out of this result.
        var cropPlantingYieldAverager = new ICropPlantingZoneYieldAverageCalculator();
        foreach (var cropPlanting in cropPlantingsForFarmAndCrop)
        {
            // Get 10 Zone Averages for CropPlanting
            var tenZoneYieldsForCropPlanting = cropPlanting.ICropPlantingZoneYieldsForTenZones();
            // Record Averages
            cropPlantingYieldAverager.AddICropPlantingZoneYields(tenZoneYieldsForCropPlanting);
        }

        var ave = cropPlantingYieldAverager.GetTenZoneYieldSet();
        var farmTenZoneYields =FarmAverageTenZoneYieldsSetForCrop.CreateFarmAverageTenZoneYieldsSetForCrop(ave, crop);
        return farmTenZoneYields;
    }

    private List<ICropPlanting> GetCropPlantingsForFarmAndCrop(IFarm farm, ICrop crop, int cropYear)
    {
        var cropPlantings = new List<ICropPlanting>();
        // A null farm or crop yields no plantings. Calculate then returns a set with an empty unit
        // and NaN in every zone, because each zone divides 0 by 0.
        if (farm == null) return cropPlantings;
        if (crop == null) return cropPlantings;
        var farmPlantings = _farmRepository.CropPlantingsForCropYear(farm, cropYear);
        foreach (var cropPlanting in farmPlantings)
        {
            var cropPlantVarieties = cropPlanting.IVarieties();
            foreach (var cropPlantingVariety in cropPlantVarieties)
            {
                var variety = cropPlantingVariety.ICropVariety;
                // Varieties with a null ICropVariety are skipped. The break adds a planting only
                // once, even when several of its varieties match the crop.
                if (variety != null && variety.CropID == crop.CropID) 
                {
                    cropPlantings.Add(cropPlanting);
                    break;
                }
            }
        }
        return cropPlantings;
    }
}

/// <summary>
/// A TenZoneYieldSet that also carries the crop its averages belong to.
/// </summary>
public class FarmAverageTenZoneYieldsSetForCrop:TenZoneYieldSet
{
    public ICrop Crop { get; }

    public FarmAverageTenZoneYieldsSetForCrop(string yieldUom, ICrop crop) : base(yieldUom)
    {
        Crop = crop;
    }

    /// <summary>
    /// Copies the unit and all ten zone values by 0-based index into a new crop-tagged set.
    /// </summary>
    public static FarmAverageTenZoneYieldsSetForCrop CreateFarmAverageTenZoneYieldsSetForCrop(TenZoneYieldSet tenZoneYieldSet, ICrop crop)
    {
        var yieldAveragesForCrop = new FarmAverageTenZoneYieldsSetForCrop(tenZoneYieldSet.YieldUOM, crop);
        for (int i = 0; i < 10; i++)
        {
            yieldAveragesForCrop[i] = tenZoneYieldSet[i];
        }
        
        return yieldAveragesForCrop;
    }
}
