/*
 * Checks the cell size of the loaded lidar grid and queues a warning, not an error, when either
 * axis is far from 2 m. The step returns true in both cases, so processing carries on.
 */
using CropRecordsPCL.GIS.SurferGrid;
using System;
using System.IO;
using System.Threading.Tasks;

namespace CropRecordsPCL.SwatMaps.WorkFlow.LayerPrep.LayerPrepSteps.ContSteps
{
    public class StepContinue05_ShowWarningIfLidarGridis2mGrid : LayerPrepStep
    {
        public override async Task<bool> RunCommand()
        {
            Grid theLoadedGrid = LayerPrepDto.LidarGridFileGrid.Grid;
            // Absolute values are compared, so a negative resolution is judged by its size. Each
            // axis must fall in 1.8 to 2.2 inclusive: 2.0 x -2.0 passes, while 1.5 x 2.0 triggers
            // the warning.
            if (Math.Abs(theLoadedGrid.XResolution) < 1.8 || Math.Abs(theLoadedGrid.XResolution) > 2.2 || Math.Abs(theLoadedGrid.YResolution) < 1.8 || Math.Abs(theLoadedGrid.YResolution) > 2.2)
            {
                string thingToShowErrorToUser = "Usually, grids are processed in this program using a 2m x 2m resolution. The grid that was just loaded (" + Path.GetFileName(theLoadedGrid.FileName) + ") has a grid resolution of " + Math.Round(Math.Abs(theLoadedGrid.XResolution), 2).ToString() + " x " + Math.Round(Math.Abs(theLoadedGrid.YResolution), 2).ToString() + " m. The program will keep going but this is probably not what you want to work with. It would be better to work with a 2m x 2m version of this grid for best results.";
                LayerPrepErrorController.AddLayerPrepError("Warning", thingToShowErrorToUser);
            }
            return true;
        }
    }
}
