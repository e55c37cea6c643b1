/*
 * Holds one labelled base map as a grid file and a keyhole markup layer file. Two properties check
 * whether the set is complete, one by bytes and one by file names.
 */
using CropRecordsPCL.FileSync.FileSyncItem;
using CropRecordsPCL.TD;
using static CropRecordsPCL.SwatConstants.VariableRatePrescriptions.BaseMaps;

namespace CropRecordsPCL.Models.FieldMapFiles;

public class FieldSingleMapFilesDto
{
    #region Dtos

    public string Label { get; set; } = "";
    public Values BaseMap { get; set; } = Values.None;
    public FieldFileSyncItem? Grd { get; set; } = null;
    public FieldFileSyncItem? KeyholeMarkupLayer { get; set; } = null;

    #endregion

    /// <summary>
    /// Requires three things: non-empty grid bytes, exactly two companion files with non-empty
    /// bytes, and non-empty layer bytes.
    /// </summary>
    public bool CanBuild => Grd?.FileBytes is not null and { Length: > 0 } &&
                            Grd.CompanionFiles.Count(x => x.FileBytes is { Length: not 0 }) == 2 && 
                            KeyholeMarkupLayer?.FileBytes is not null and { Length: > 0 };

    /// <summary>
    /// Checks presence and companion file names, not byte content. One companion must pass
    /// TDExtensionHelper.IsGdw and one must pass IsColTab.
    /// </summary>
    public bool Valid => KeyholeMarkupLayer != null && Grd != null &&
                         Grd.CompanionFiles.Any(f => TDExtensionHelper.IsGdw(f.Data.FileName)) &&
                         Grd.CompanionFiles.Any(f => TDExtensionHelper.IsColTab(f.Data.FileName));
    /// <summary>
    /// Each access builds a new placeholder with no files, so CanBuild and Valid are false on it.
    /// </summary>
    public static FieldSingleMapFilesDto NotFound => new FieldSingleMapFilesDto { BaseMap = Values.None, Label = "No Map Found" };

}
