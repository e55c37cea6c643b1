/*
 * Maps column labels to short shapefile field names and back, with one method for each direction.
 * translateVisibleColumnName runs ordered tests, mostly case-sensitive, and returns the first
 * match. translateRealColumnName lowercases its input first, so its matches ignore case. Unmatched
 * names pass through unchanged. The two directions are not exact inverses: "Narrowleaf Weeds"
 * becomes "NarrowLeaf", and "NarrowLeaf" maps back to "Grassy Weeds".
 */
namespace CropRecordsPCL.ElnoRex;

public class ELNOREXShapefileColumnTranslator
{
    /// <summary>
    /// The first matching test wins. The specific crop and weed-stage labels must therefore stay
    /// above the StartsWith catch-alls, or they would collapse into "Crop" or "Weeds". A null
    /// colName passes the first exact comparisons but throws on the first ToLowerInvariant call.
    /// </summary>
    public static string translateVisibleColumnName(string colName)
    {
        if (colName == "Broadleaf Weeds") return "BroadLeaf";
        if (colName == "Kochia Weeds") return "Kochia_LAI";
        if (colName == "Grassy Weeds") return "Grassy Wee";
        if (colName == "Future Weeds") return "FutureW_LAI";
        // Stage labels match regardless of case and accept either the hyphenated form or the
        // underscore form. For example, "CROP_EarlyStage" gives "Crop_Early".
        if (colName.ToLowerInvariant() == "crop-early stage" || colName.ToLowerInvariant() == "crop_earlystage") return "Crop_Early";
        if (colName.ToLowerInvariant() == "crop-mid stage" || colName.ToLowerInvariant() == "crop_midstage") return "Crop_MidSt";
        if (colName == "Crop2") return "Crop2";
        // Any other name starting with "crop" returns here, so "Crop2" is checked just above.
        if (colName.ToLowerInvariant().StartsWith("crop"))return "Crop";
        if (colName == "Narrowleaf Weeds") return "NarrowLeaf";
        if (colName == "Kochia") return "Kochia";
        if (colName.ToLowerInvariant() == "all weeds") return "Weeds";
        if (colName.ToLowerInvariant() == "all weeds-early stage" || colName.ToLowerInvariant() == "weeds_earlystage") return "Weeds_Earl";
        if (colName.ToLowerInvariant() == "all weeds-mid stage" || colName.ToLowerInvariant() == "weeds_midstage") return "Weeds_MidS";
        // This catches the remaining weed names after the specific stage tests. "weeds_lategrowth"
        // gives "Weeds", but "All Weeds-Late" does not start with "weeds" and falls through.
        if (colName.ToLowerInvariant().StartsWith("weeds")) return "Weeds";
        if (colName == "All Plants") return "All_Plants";
        if (colName == "Crop2") return "Crop2";
        if (colName == "Vegetation") return "Vegetation";
        if (colName == "Canola") return "Canola";
        if (colName == "Canola2") return "Canola2";
        if (colName == "Broadleaf Weeds") return "BroadLeaf";
        if (colName == "Plants/Acre") return "PlantsPerA";
        if (colName == "Plants/Sqft") return "PlantsPerF";
        if (colName == "Plants/Linear Ft") return "PlantsPerL";

        return colName;
    }

    /// <summary>
    /// The input is lowercased once and compared against lowercase keys, so "KOCHIA_LAI" and
    /// "kochia_lai" both give "Kochia Weeds". origColName is kept so that an unmatched name is
    /// returned with its original casing.
    /// </summary>
    public static string translateRealColumnName(string colName)
    {
        var origColName = colName;
        colName = colName.ToLowerInvariant();
        if (colName == "kochia_lai") return "Kochia Weeds";
        if (colName == "grassyw_lai") return "Grassy Weeds";
        if (colName == "futurew_lai") return "Future Weeds";
        if (colName == "crop_lai") return "Crop";
        if (colName == "crop") return "Crop";
        if (colName == "crop_early") return "Crop-Early Stage";
        if (colName == "crop_midst") return "Crop-Mid Stage";
        if (colName == "narrowleaf") return "Grassy Weeds";
        if (colName == "grassy wee") return "Grassy Weeds";
        if (colName == "kochia") return "Kochia";
        if (colName == "weeds") return "All Weeds";
        if (colName == "weeds_earl") return "All Weeds-Early Stage";
        if (colName == "weeds_mids") return "All Weeds-Mid Stage";
        if (colName == "all_plants") return "All Plants";
        if (colName == "crop2") return "Crop2";
        if (colName == "vegetation") return "Vegetation";
        if (colName == "canola") return "Canola";
        if (colName == "canola2") return "Canola2";
        if (colName == "broadleafw") return "Broadleaf Weeds";
        if (colName == "broadleaf") return "Broadleaf Weeds";
        if (colName == "peas_early") return "Peas Early Stage";
        if (colName == "peas_midst") return "Peas Mid Stage";
        if (colName == "grassy wee") return "Grassy Weeds";
        if (colName == "plantspera") return "Plants/Acre";
        if (colName == "plantspers" || colName == "plantsperf") return "Plants/Sqft"; //Shapefile truncates last 5
        if (colName == "plantsperl") return "Plants/Linear Ft";

        return origColName;
    }
}
