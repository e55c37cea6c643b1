
/*
 * Extension helpers that read crop details out of a planting's varieties for display and grouping.
 * Several take the value from the first variety's crop and fall back to an empty string;
 * PlantGroup also guesses a group from the planted text through GetPlantGroupFromCropName.
 */
namespace CropRecordsPCL.Models;

public static class ICropPlanting_Manager
{
    /// <summary>
    /// Joins one label per variety, using the crop name when it is not blank and the variety's
    /// CropAndVarietyPlantedString otherwise.
    /// </summary>
    public static string CropsPlantedString(this ICropPlanting cropPlanting)
    {
        return string.Join(", ",
            cropPlanting.IVarieties().Select(variety =>
                // Grab crop name if it exists
                !string.IsNullOrWhiteSpace(variety.ICropVariety?.ICrop?.CropName)
                    ? variety.ICropVariety.ICrop.CropName
                    : variety.CropAndVarietyPlantedString));
    }


    /// <summary>
    /// When the first variety's crop has no plant group, or there are no varieties, falls back to a
    /// keyword guess from CropsAndVarietiesPlantedString.
    /// </summary>
    public static string PlantGroup(this ICropPlanting cropPlanting)
    {
        var plantGroup =
            cropPlanting?.IVarieties().Select(variety => variety.ICropVariety?.ICrop?.PlantGroup)
                .FirstOrDefault()
            ?? string.Empty;
        if (string.IsNullOrWhiteSpace(plantGroup))
            plantGroup = GetPlantGroupFromCropName(cropPlanting.CropsAndVarietiesPlantedString());

        return plantGroup;
    }

    public static string CropGroup(this ICropPlanting cropPlanting)
    {
        return cropPlanting?
                   .IVarieties()
                   .Select(variety => variety.ICropVariety?.ICrop?.CropGroup)
                   .FirstOrDefault() ?? string.Empty;
    }

    public static string CropName(this ICropPlanting cropPlanting)
    {
        return cropPlanting?
                   .IVarieties()
                   .Select(variety => variety.ICropVariety?.ICrop?.CropName)
                   .FirstOrDefault() ?? string.Empty;
    }

    public static string CropVarietiesString(this ICropPlanting cropPlanting)
    {
        // A variety with no ICropVariety contributes an empty entry.
        return string.Join(", ",
            cropPlanting.IVarieties().Select(variety => variety.ICropVariety?.Description));
    }

    /// <summary>
    /// Returns the fertility plan link only when there is exactly one; zero or several give null.
    /// </summary>
    public static IFertilityPlanCropPlanting? GetFertilityPlanCropPlanting(this ICropPlanting cropPlanting)
    {
        var ffs = cropPlanting.IFertilityPlanCropPlantings();
        if (ffs.Count == 1)
        {
            return ffs[0];
        }

        return null;
    }

    public static ICrop? GetFirstCrop(this ICropPlanting cropPlanting)
    {
        if (cropPlanting == null) return null;

        var variety = cropPlanting.IVarieties().FirstOrDefault();
        return variety?.ICropVariety?.ICrop;
    }

    /// <summary>
    /// Case-insensitive keyword match checked in order, so Canola wins over the cereal words:
    /// "Canola and Wheat" gives BroadLeaf, "spring barley" gives Cereal, and anything else gives
    /// Other.
    /// </summary>
    public static string GetPlantGroupFromCropName(string cropName)
    {
        if (cropName.Contains("Canola", StringComparison.InvariantCultureIgnoreCase))
            return "BroadLeaf";
        if (cropName.Contains("Wheat", StringComparison.InvariantCultureIgnoreCase) ||
            cropName.Contains("Barley", StringComparison.InvariantCultureIgnoreCase) ||
            cropName.Contains("Oats", StringComparison.InvariantCultureIgnoreCase) ||
            cropName.Contains("Durham", StringComparison.InvariantCultureIgnoreCase))
            return "Cereal";
        return "Other";
    }
}
