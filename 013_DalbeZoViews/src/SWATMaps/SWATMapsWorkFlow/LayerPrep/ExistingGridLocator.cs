/*
 * Finds which candidate grid files already exist inside a field folder. Each public method
 * supplies its own ordered list of relative paths and hands it to FindExistingGrid. That helper
 * checks the candidates in order and returns the relative path of the first file present, or an
 * empty string if none is.
 */
using System.IO;
namespace DalbeZo.Views.SWATMaps.SWATMapsWorkFlow.LayerPrep;

public class ExistingGridLocator
{
    public static string FindExistingEMCShallowGrid(string gkFieldFolderPath)
    {
        // The order sets priority. EC grids are preferred over Veris grids, and the shallow grids
        // are preferred over the surface ones.
        List<string> relativePaths = new List<string>()
        {
            "MapsData\\EC Shallow.grd",
            "MapsData\\Veris Shallow.grd",
            "MapsData\\EC Surface.grd",
            "MapsData\\Veris Surface.grd"
        };

        return FindExistingGrid(gkFieldFolderPath, relativePaths);
    }

    public static string FindExistingEMCDeepGrid(string gkFieldFolderPath)
    {
        List<string> relativePaths = new List<string>()
        {
            "MapsData\\EC Deep.grd",
            "MapsData\\Veris Deep.grd"
        };

        return FindExistingGrid(gkFieldFolderPath, relativePaths);
    }

    public static string FindExistingDepressionsGrid(string gkFieldFolderPath)
    {
        List<string> relativePaths = new List<string>
        {
            "MapsData\\WatershedLayers\\Depressions.grd"
        };

        return FindExistingGrid(gkFieldFolderPath, relativePaths);
    }

    public static string FindExistingFlowAccumulationGrid(string gkFieldFolderPath)
    {
        List<string> relativePaths = new List<string>
        {
            "MapsData\\WatershedLayers\\FlowAccumulation-Main.grd"
        };

        return FindExistingGrid(gkFieldFolderPath, relativePaths);
    }

    public static string FindExistingLidarGrid(string gkFieldFolderPath)
    {
        List<string> relativePaths = new List<string>
        {
            "MapsData\\Lidar.grd"
        };

        return FindExistingGrid(gkFieldFolderPath, relativePaths);
    }

    private static string FindExistingGrid(string gkFieldFolderPath, List<string> relativePaths)
    {
        foreach (var relativeFolder in relativePaths)
        {
            // The path is joined with a backslash. The relative path is returned, not the full
            // one, so callers must join it back to the folder themselves.
            if (File.Exists(gkFieldFolderPath + "\\" + relativeFolder))
            {
                return relativeFolder;
            }
        }

        // Returned when no candidate exists on disk.
        return "";
    }
}
