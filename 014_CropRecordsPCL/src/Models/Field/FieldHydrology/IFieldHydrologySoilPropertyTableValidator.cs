/*
 * Checks a field's soil property table and returns false as soon as any zone at a depth of 12, 24,
 * 36 or 48 inches is classed "UNKNOWN". It returns true otherwise, including when no zones exist
 * at those depths.
 */
namespace CropRecordsPCL.Models.Field.FieldHydrology;

public class IFieldHydrologySoilPropertyTableValidator
{
    public static bool ValidateFieldSoilProperties(IFieldSoilProperties fieldSoilProperties)
    {
        var fieldSoilPropertiesTable = fieldSoilProperties.FieldSoilPropertiesTable;

        List<double> inchDephts = [12d, 24d, 36d, 48d];

        foreach (var inchDepth in inchDephts)
        {
            // Depths are matched by exact double equality. Zones at any other depth are never
            // checked.
            var zones = fieldSoilPropertiesTable.Zones.Where(t => t.Depth_Inches == inchDepth).ToList();

            foreach (var zone in zones)
            {
                if (zone.SoilClassification_String == "UNKNOWN")
                {
                    return false;
                }
            }
        }

        return true;
    }
}
