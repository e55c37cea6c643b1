/*
 * Saves a target-yield grid as a .grd file under the field topic's folder, in Yield, then the crop
 * year, then Reports. The colours come from a thematic range.
 */
using CropRecordsPCL.GIS.SurferGrid;
using CropRecordsPCL.GIS.SurferGrid.SpecificGrids;
using CropRecordsPCL.GIS.SurferGrid.ThematicRanges;
using CropRecordsPCL.Models;
using CropRecordsPCL.Models.FileSync;

namespace CropRecordsPCL.GIS.TargetYield;

[SRDISingleton]
public class TargetYieldMapSaver
{
    private ICRIO cau;

    public TargetYieldMapSaver(ICRIO crIO)
    {
        cau = crIO;
    }

    public void SaveAsGrd(TargetYieldGrid targetYieldGrid, GridThematicRange gridThematicRange, ICropPlanting cropPlanting, IFileSyncTopicBase gkFieldTopic, string gridSavingSuffix)
    {
        // The topic must be an IFileSyncTopic; any other type leaves fsTopic null and the
        // FolderPath access throws.
        var fsTopic = gkFieldTopic as IFileSyncTopic;
        // A suffix of " A" produces the file name "Yield Goal A.grd" inside the crop year's
        // Reports folder.
        var grdFilePath = cau.Path.Combine(
            fsTopic!.FolderPath,
            new FilePathApp("Yield"),
            new FilePathApp(cropPlanting.CropYear.ToString()),
            new FilePathApp("Reports"),
            new FilePathApp("Yield Goal" + gridSavingSuffix + ".grd")
        );

        // The app-relative path is resolved to a device path before the saver writes the file.
        var grdGridFilePath = cau.Path.GetFilePathDevice(grdFilePath).ToString();
        GridSaver.SaveGridWithGridThematicRange(targetYieldGrid, grdGridFilePath, true, gridThematicRange);
    }
}
