namespace CropRecordsPCL.Enums;

/// <summary>
/// Job Type identifiers for the SchedulerJob table.
/// </summary>
public enum SchedulerJobType
{
    /// <summary>
    /// Stored in the SchedulerJob table, so reordering would change which job a stored number
    /// means.
    /// </summary>
    CreatePolygridMapBundle,
    CreatePolygrid,
    CreatePolygridNutrientMapBundle,
    CreatePolygridNutrientMapBundleFromImport,
    CreateFieldMapPMTiles
}
