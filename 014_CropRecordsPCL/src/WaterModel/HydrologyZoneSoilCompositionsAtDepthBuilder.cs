/*
 * Turns the soil properties table's rows at one inch depth into compositions indexed by zone
 * number, copying each row's values unchanged, for the water model to read zone by zone.
 */
using CropRecordsPCL.Models;

namespace CropRecordsPCL.WaterModel;

public static class HydrologyZoneSoilCompositionsAtDepthBuilder
{
    /// <summary>
    /// The table's rows at this depth, one composition per zone; null when the table holds no
    /// row at this depth.
    /// </summary>
    public static HydrologyZoneSoilCompositionsAtDepth GetHydrologyZoneSoilCompositionsAtDepth(FieldSoilPropertiesTable fieldSoilPropertiesTable, int inchDepth)
    {
        // A null table makes the whole chain null, so a missing table and a depth with no rows
        // both end in the same null result.
        var rows = fieldSoilPropertiesTable?.Zones.Where(z => z.Depth_Inches == inchDepth).ToList();
        if (rows == null || rows.Count == 0)
            return null;

        var retval = new HydrologyZoneSoilCompositionsAtDepth();
        foreach (var row in rows)
        {
            // Rows sharing a zone number keep only the later one, since Add overwrites by zone;
            // starting moisture is copied in mm, not yet divided by 300.
            retval.Add(new HydrologyZoneSoilComposition
            {
                Zone = row.Zone,
                SoilClassification = row.SoilClassification_String,
                Sand__percentage = row.Sand_Percentage,
                Clay__percentage = row.Clay_Percentage,
                OrganicMatter__percentage = row.OrganicMatter_Percentage,
                Gravels__percentage = row.Gravels_Percentage,
                DensityFactor__unitless = row.DensityFactor_Unitless,
                Salinity__DsPerM = row.Salinity_DsPerM,
                StartingMoistureFractionDouble = row.StartingMoisture__mm
            });
        }
        return retval;
    }
}
