/*
 * Bundles up to eight field map files, any of which may be absent. From them it derives a flag
 * saying whether a build is possible and a combined checksum.
 */
using CropRecordsPCL.FileSync.FileSyncItem;

namespace CropRecordsPCL.Models.FieldMapFiles;

public class FieldMapFilesDto
{
    #region Dtos

    public FieldFileSyncItem? ElevationGrd { get; set; } = null;
    public FieldFileSyncItem? Elevation { get; set; } = null;
    public FieldFileSyncItem? WaterFlowMap { get; set; } = null;
    public FieldFileSyncItem? ElectricalConductivityMap { get; set; } = null;
    public FieldFileSyncItem? DepressionMap { get; set; } = null;
    public FieldFileSyncItem? TopographyMap { get; set; } = null;
    public FieldFileSyncItem? SwatMap { get; set; } = null;
    public FieldFileSyncItem? SwatMapGrid { get; set; } = null;

    #endregion

    /// <summary>
    /// Only the elevation grid matters here. The flag is true when that grid is present with at
    /// least one byte, and the other maps are optional.
    /// </summary>
    public bool CanBuild => ElevationGrd?.FileBytes is not null and { Length: > 0 };

    /// <summary>
    /// Joins each item's SHA-1 checksum in this fixed order, using an empty string for absent
    /// items. Adding, removing or replacing a map with different content therefore changes the
    /// string.
    /// </summary>
    public string SHACheckSum =>
        _SHACheckSum(ElevationGrd) +
        _SHACheckSum(Elevation) +
        _SHACheckSum(WaterFlowMap) +
        _SHACheckSum(ElectricalConductivityMap) +
        _SHACheckSum(DepressionMap) +
        _SHACheckSum(TopographyMap) +
        _SHACheckSum(SwatMap) +
        _SHACheckSum(SwatMapGrid);

    private string _SHACheckSum(FieldFileSyncItem? item)
    {
        return item is not null ? item.Data.SHA1Checksum : string.Empty;
    }
}
