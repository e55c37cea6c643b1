/*
 * Checks the raw shallow and deep EMC grids for cell sizes far from 2 m and records a warning for
 * each grid outside the range; it returns true in every case, so the run continues.
 */
using CropRecordsPCL.GIS.SurferGrid;
using System.IO;

namespace CropRecordsPCL.SwatMaps.WorkFlow.LayerPrep.LayerPrepSteps.RunCommandSteps;
public class StepRun11_WarningsForResolutionNear2meter : LayerPrepStep
{
    public override async Task<bool> RunCommand()
    {
        var emcShallowGrid = LayerPrepDto.EMCShallowGrid;
        // A grid passes only when both absolute resolutions lie from 1.8 to 2.2, ends included,
        // because the tests are strict. For example, 2.0 x 2.0 passes and 2.0 x 2.25 warns. Taking
        // absolute values means a negative resolution is judged by its size. A null grid, such as
        // one cleared by the low-memory branch of StepRun06, is not checked.
        if (emcShallowGrid != null &&
            (Math.Abs(emcShallowGrid.XResolution) < 1.8 || Math.Abs(emcShallowGrid.XResolution) > 2.2 ||
            Math.Abs(emcShallowGrid.YResolution) < 1.8 || Math.Abs(emcShallowGrid.YResolution) > 2.2))
        {
            var message =
                $"Usually, grids are processed in this program using a 2m x 2m resolution. " +
                $"The shallow grid that was just loaded ({Path.GetFileName(emcShallowGrid.FileName)}) has a grid resolution of " +
                $"{Math.Round(Math.Abs(emcShallowGrid.XResolution), 2).ToString()} x {Math.Round(Math.Abs(emcShallowGrid.YResolution), 2).ToString()} m. " +
                $"The program will keep going but this is probably not what you want to work with. " +
                $"It would be better to work with a 2m x 2m version of this grid for best results.";
            LayerPrepErrorController.AddLayerPrepError(
                "Warning", message);
        }

        // Same test and message for the deep grid; in low-memory mode StepRun09 has already set it
        // to null, so no check happens.
        var emcDeepGrid = LayerPrepDto.EMCDeepGrid;
        if (emcDeepGrid != null &&
            (Math.Abs(emcDeepGrid.XResolution) < 1.8 || Math.Abs(emcDeepGrid.XResolution) > 2.2 ||
            Math.Abs(emcDeepGrid.YResolution) < 1.8 || Math.Abs(emcDeepGrid.YResolution) > 2.2))
        {
            var message =
                $"Usually, grids are processed in this program using a 2m x 2m resolution. " +
                $"The deep grid that was just loaded ({Path.GetFileName(emcDeepGrid.FileName)}) has a grid resolution of " +
                $"{Math.Round(Math.Abs(emcDeepGrid.XResolution), 2).ToString()} x {Math.Round(Math.Abs(emcDeepGrid.YResolution), 2).ToString()} m. " +
                $"The program will keep going but this is probably not what you want to work with. " +
                $"It would be better to work with a 2m x 2m version of this grid for best results.";
            LayerPrepErrorController.AddLayerPrepError(
                "Warning", message);
        }
        await Task.CompletedTask;
        return true;
    }
}
