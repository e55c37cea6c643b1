/*
 * Loads the depressions grid into the shared DTO, either from the watershed folder written by
 * StepContinue08_GenerateWaterSheds or from the user-supplied file path. It then warns when the
 * grid's cell size is far from 2 m. Conversion to feet happens only in the branch where the
 * topography depressions option is off. A grid from the watershed folder, or the fallback load in
 * that branch, keeps its stored units. The step returns true in every case, so a wrong resolution
 * or a missing watershed file does not stop the workflow.
 */
using CropRecordsPCL.GIS.SurferGrid;
using CropRecordsPCL.Helper;
using System;
using System.IO;
using System.Threading.Tasks;

namespace CropRecordsPCL.SwatMaps.WorkFlow.LayerPrep.LayerPrepSteps.ContSteps
{
    public class StepContinue24 : LayerPrepStep
    {
        public override async Task<bool> RunCommand()
        {
            StatusUpdater.UpdateStatusMessage("Loading Depressions Grid " + LayerPrepDto.DepressionsGridFile.FilePath);
            LayerPrepDto.LayerPrepLogger.Log("ProcessContinueCommand: Loading Depressions Grid " + LayerPrepDto.DepressionsGridFile.FilePath);
            // With the topography depressions option on, a file found in the watershed folder
            // fills the depressions grid.
            if (LayerPrepDto.UseLMRDep == true)
            {
                // The file name is fixed, so the file is found only if the watershed step saved a
                // grid with exactly this FileName.
                string dgff = Path.Combine(LayerPrepDto.GKFieldFolderPath, "MapsData", "BRANELORWatershed", "BRANELOR-mm_of_Rain_To_Flood.grd");
                if (File.Exists(dgff))
                {
                    LayerPrepDto.DepressionsGridFile.Grid = GridLoader.LoadGridFromFile(dgff);
                }
                else
                {
                    string thingToShowErrorToUser = "Topography Depressions (" + dgff + ") grid not found, defaulting to supplied grid.";
                    LayerPrepErrorController.AddLayerPrepError("Warning", thingToShowErrorToUser);
                    // This fallback runs when the watershed file is absent. Only a warning is
                    // queued, and unlike the else branch no unit conversion is applied.
                    LayerPrepDto.DepressionsGridFile.Grid = GridLoader.LoadGridFromFile(LayerPrepDto.DepressionsGridFile.FilePath);
                }
            }
            else
            {
                LayerPrepDto.DepressionsGridFile.Grid = GridLoader.LoadGridFromFile(LayerPrepDto.DepressionsGridFile.FilePath);
                // Convert units to feet automatically:
                if (LayerPrepDto.DepressionsGridFile.Grid.Units.ToLower() != "feet" && LayerPrepDto.DepressionsGridFile.Grid.Units.ToLower() != "ft")
                {
                    // ConvertUnits(1, units, "feet") gives the size of one source unit in feet,
                    // and every cell is multiplied by it. For a grid in metres the factor is about
                    // 3.28, so a value of 1.5 becomes about 4.92.
                    GridValueMultiplier.MultiplyValuesOfThisGridBy(LayerPrepDto.DepressionsGridFile.Grid, UnitConversion.ConvertUnits(1, LayerPrepDto.DepressionsGridFile.Grid.Units, "feet"));
                    // The grid is relabelled so its Units matches the converted values.
                    LayerPrepDto.DepressionsGridFile.Grid.Units = "feet";
                }
            }
            // Uses the same 1.8 to 2.2 inclusive window on absolute values as the lidar check.
            // Here the warning is also written to the log.
            if (Math.Abs(LayerPrepDto.DepressionsGridFile.Grid.XResolution) < 1.8 || Math.Abs(LayerPrepDto.DepressionsGridFile.Grid.XResolution) > 2.2 || Math.Abs(LayerPrepDto.DepressionsGridFile.Grid.YResolution) < 1.8 || Math.Abs(LayerPrepDto.DepressionsGridFile.Grid.YResolution) > 2.2)
            {
                string thingToShowErrorToUser = "Usually, grids are processed in this program using a 2m x 2m resolution. The grid that was just loaded (" + Path.GetFileName(LayerPrepDto.DepressionsGridFile.Grid.FileName) + ") has a grid resolution of " + Math.Round(Math.Abs(LayerPrepDto.DepressionsGridFile.Grid.XResolution), 2).ToString() + " x " + Math.Round(Math.Abs(LayerPrepDto.DepressionsGridFile.Grid.YResolution), 2).ToString() + " m. The program will keep going but this is probably not what you want to work with. It would be better to work with a 2m x 2m version of this grid for best results.";
                LayerPrepDto.LayerPrepLogger.Log("ProcessContinueCommand: " + thingToShowErrorToUser);
                LayerPrepErrorController.AddLayerPrepError("Warning", thingToShowErrorToUser);
            }
            StatusUpdater.UpdateProgress(1);
            return true;
        }
    }
}
