/*
 * Turns a unit label into HydrologyGridTypeUnit. "%" and "percent" both give percent, and any
 * other string, null included, silently gives percent too, so "MM" or "in" becomes percent.
 */
namespace CropRecordsPCL.QualeVex.HydrologyGrids;

public class HydrologyGridTypeUnitFactory
{
    public static HydrologyGridTypeUnit GetHydrologyGridTypeUnit(string units) => units switch
    {
        "%" => HydrologyGridTypeUnit.percent,
        "percent" => HydrologyGridTypeUnit.percent,
        "mm" => HydrologyGridTypeUnit.mm,
        "inches" => HydrologyGridTypeUnit.inches,
        _ => HydrologyGridTypeUnit.percent
    };
}
