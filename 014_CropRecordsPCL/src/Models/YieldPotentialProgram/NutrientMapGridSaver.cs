/*
 * Saves a nutrient grid, with its thematic range, as a .grd file under the field's sync folder.
 * The path is Yield, then the planting's crop year, then Soil Test Results, and the file is named
 * from the nutrient abbreviation plus gridSavingSuffix. The path is built in app form and
 * converted to a device path before GridSaver writes it.
 */
using CropRecordsPCL.GIS.SurferGrid;
using CropRecordsPCL.GIS.SurferGrid.SpecificGrids;
using CropRecordsPCL.GIS.SurferGrid.ThematicRanges;
using CropRecordsPCL.Models.FileSync;
using CropRecordsPCL.Models.SoilTest.SoilTestFieldArea;
using CropRecordsPCL.NutrientPPM;
using CropRecordsPCL.Nutrients;
using LandMapRLibrary;

namespace CropRecordsPCL.Models.YieldPotentialProgram;

[SRDISingleton]
public class NutrientMapGridSaver
{
    private readonly ICRIO _crIo;
    public NutrientMapGridSaver(ICRIO crIO)
    {
        _crIo = crIO;
    }

    public void SaveGrid(NutrientGrid nutrientGrid, Nutrient nutrient, GridThematicRange gridThematicRange, ICropPlanting cropPlanting, IFileSyncTopicBase gkFieldTopic, string gridSavingSuffix)
    {
        // gkFieldTopic must be an IFileSyncTopic; otherwise the cast yields null and reading
        // FolderPath throws.
        IFileSyncTopic gkFileSyncTopic = gkFieldTopic as IFileSyncTopic;

        FilePathApp gridNutrientFilePath = _crIo.Path.Combine(gkFileSyncTopic.FolderPath, 
            new FilePathApp("Yield"), 
            new FilePathApp(cropPlanting.CropYear.ToString()), 
            new FilePathApp("Soil Test Results"), 
            new FilePathApp($"{nutrient.Abbrev}{gridSavingSuffix}.grd"));

        string devicePath = _crIo.Path.GetFilePathDevice(gridNutrientFilePath).ToString();

        GridSaver.SaveGridWithGridThematicRange(nutrientGrid, devicePath, true, gridThematicRange);

    }
}
