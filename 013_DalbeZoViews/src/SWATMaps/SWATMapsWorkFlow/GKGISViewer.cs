using CropRecordsPCL.GIS.SurferGrid;
using System;
using System.Diagnostics;
using System.IO;

namespace DalbeZo.GKADMS
{
    /// <summary>
    /// Opens a grid in the GIS viewer installed on this machine (the application Windows has for .grd
    /// files), from a copy saved in the temp folder.
    /// </summary>
    public static class GKGISViewer
    {
        public static void ViewGridInExternalApp(Grid grid)
        {
            string path = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString() + ".grd");
            GridSaver.SaveGrid(grid, path);
            System.Diagnostics.Process.Start(new ProcessStartInfo(path) { UseShellExecute = true });
        }
    }
}
