/*
 * A grid type with a title and file name but no value: GetHydrologyValueMid throws
 * NotSupportedException, and GetCalculatedValue returns only its title text. It is not dynamic, so
 * its file names take the current date.
 */
using System;
using CropRecordsPCL.WaterModel.SoilWaterPropertiesModels;

namespace CropRecordsPCL.WaterModel;

public class HydrologyGridType_ChooseGrid : HydrologyGridType
{
    public HydrologyGridType_ChooseGrid()
    {
        Title = "Choose Grid";
        FileName = "Choose_Grid";
    }

    public override double GetHydrologyValueMid(SoilWaterCharacteristics soilWaterCharacteristics, double percentAvailableWaterLKG, double percentWaterUsedPerDay)
    {
        throw new NotSupportedException("Choose Grid has no hydrology value.");
    }
    public override string GetCalculatedValue(SoilWaterCharacteristics soilWaterCharacteristics)
    {
        return "Choose Grid";
    }
}
