/*
 * Loads the flow accumulation grid onto LayerPrepDto, choosing between the field folder's LMR file
 * and the supplied path, then warns when its cell size is far from 2 m. Loading replaces whatever
 * grid was on FlowAccumulationGridFile, which StepContinue31To33 then converts. The step always
 * returns true, and a wrong resolution only adds a Warning entry while processing continues.
 */
using CropRecordsPCL.GIS.SurferGrid;
using System;
using System.IO;
using System.Threading.Tasks;
using CropRecordsPCL.SwatMaps.WorkFlow.LayerPrep.LayerPrepSteps;

namespace CropRecordsPCL.WelsaRex.WorkFlow.LayerPrep.LayerPrepSteps.ContSteps
{
    public class StepContinue26To30 : LayerPrepStep
    {
        public override async Task<bool> RunCommand()
        {
            StatusUpdater.UpdateStatusMessage("Loading FAM Grid " + LayerPrepDto.FlowAccumulationGridFile.FilePath);
            LayerPrepDto.LayerPrepLogger.Log("ProcessContinueCommand: Loading FAM Grid " + LayerPrepDto.FlowAccumulationGridFile.FilePath);
            // With UseLMRFAM set, the grid under the field folder's MapsData/BRANELORWatershed is
            // preferred. A missing file falls back to the supplied path and adds an Info entry
            // instead of failing.
            if (LayerPrepDto.UseLMRFAM == true)
            {
                var fileName = Path.Combine(LayerPrepDto.GKFieldFolderPath, "MapsData", "BRANELORWatershed", "BRANELOR-FlowAccumulationMain.grd");
                if (File.Exists(fileName))
                {
                    LayerPrepDto.FlowAccumulationGridFile.Grid = GridLoader.LoadGridFromFile(fileName);
                }
                else
                {
                    var message = $"LMR FAM grid ({fileName}) not found, defaulting to supplied grid.";
                    LayerPrepErrorController.AddLayerPrepError("Info", message);
                    LayerPrepDto.FlowAccumulationGridFile.Grid = GridLoader.LoadGridFromFile(LayerPrepDto.FlowAccumulationGridFile.FilePath);
                }
            }
            else
            {
                LayerPrepDto.FlowAccumulationGridFile.Grid = GridLoader.LoadGridFromFile(LayerPrepDto.FlowAccumulationGridFile.FilePath);
            }

            // Accepts absolute X and Y resolutions from 1.8 to 2.2 inclusive, and Math.Abs lets a
            // negative resolution such as -2.0 pass. A 1.0 x 2.0 grid fails the X test and
            // produces the warning.
            if (Math.Abs(LayerPrepDto.FlowAccumulationGridFile.Grid.XResolution) < 1.8 || Math.Abs(LayerPrepDto.FlowAccumulationGridFile.Grid.XResolution) > 2.2 || Math.Abs(LayerPrepDto.FlowAccumulationGridFile.Grid.YResolution) < 1.8 || Math.Abs(LayerPrepDto.FlowAccumulationGridFile.Grid.YResolution) > 2.2)
            {
                // Resolutions are rounded to two decimals for display, so 0.999 is shown as 1.
                var message = "Usually, grids are processed in this program using a 2m x 2m resolution. The grid that was just loaded (" + Path.GetFileName(LayerPrepDto.FlowAccumulationGridFile.Grid.FileName) + ") has a grid resolution of " + Math.Round(Math.Abs(LayerPrepDto.FlowAccumulationGridFile.Grid.XResolution), 2).ToString() + " x " + Math.Round(Math.Abs(LayerPrepDto.FlowAccumulationGridFile.Grid.YResolution), 2).ToString() + " m. The program will keep going but this is probably not what you want to work with. It would be better to work with a 2m x 2m version of this grid for best results.";

                LayerPrepErrorController.AddLayerPrepError("Warning", message);
            }
            // One progress unit covers the whole load and check on every path.
            StatusUpdater.UpdateProgress(1);

            return true;
        }
    }
}
