/*
 * Base for grid types flagged as dynamic, which makes the file name calculator date them by the
 * season end instead of today. Subclasses get the Desert color map, a mid value of 0 and the text
 * "Dynamic" unless they override these.
 */
using CropRecordsPCL.GIS;
using CropRecordsPCL.GIS.SurferGrid;
using CropRecordsPCL.WaterModel.SoilWaterPropertiesModels;

namespace CropRecordsPCL.WaterModel;

public abstract class HydrologyGridType_Dynamic : HydrologyGridType
{
    public HydrologyGridType_Dynamic()
    {
        DynamicGrid = true;
        LegendSettings.ColorMap = GridColorMapTypes.Desert;
    }
    public override double GetHydrologyValueMid(SoilWaterCharacteristics soilWaterCharacteristics, double percentAvailableWaterLKG, double percentWaterUsedPerDay)
    {
        return 0;
    }
    public override string GetCalculatedValue(SoilWaterCharacteristics soilWaterCharacteristics)
    {
        return "Dynamic";
    }
}
