/*
 * Estimates altitude as the midpoint of an elevation grid's low and high values, converting from
 * feet when the grid's units say so. The async overload resolves a readable path through a file
 * sync adapter, the path overload loads the grid, and both end in the Grid overload.
 */
using System.Diagnostics;
using System.Threading.Tasks;
using CropRecordsPCL.GIS.SurferGrid;
using CropRecordsPCL.Models.FileSync;

namespace CropRecordsPCL.WaterModel
{
    [SRDISingleton]
    public class ElevationGridAltitudeFinder
    {
        public double GetAltitudeInMeters(FileReadPath elevationGridFileReadPath)
        {
            Grid? grid = GridLoader.LoadGridFromFile(elevationGridFileReadPath.FullPath); 

            return GetAltitudeInMeters(grid);
        }

        public async Task<double> GetAltitudeInMeters(
            FileSyncTopicAdapter gkFieldTopicAdapter,
            string filePath)
        {
            // The .gdw and .COL_TAB names come from replacing ".grd"; only the first resolved path
            // is used.
            List<string> elevationGridPaths = new List<string>();
            elevationGridPaths.Add(filePath);
            elevationGridPaths.Add(filePath.Replace(".grd", ".gdw"));
            elevationGridPaths.Add(filePath.Replace(".grd", ".COL_TAB"));

            FileReadPath? elevationGridFileReadPath = null;

            await Task.WhenAll(
                new List<Task> {
                        Task.Run(
                            async () =>
                                {
                                    Stopwatch stopwatch = Stopwatch.StartNew();
                                    elevationGridFileReadPath =
                                        gkFieldTopicAdapter.GetFileReadPaths(elevationGridPaths)[0];    // Will be file name and path of the grd file or null.
                                    stopwatch.Stop();
                               }
                        )
                    }).ConfigureAwait(false);

            // NaN signals that no grid path was returned.
            if (elevationGridFileReadPath == null) return double.NaN;

            return GetAltitudeInMeters(elevationGridFileReadPath);
        }

        public double GetAltitudeInMeters(Grid grid)
        {
            // ValueLow 100 and ValueHigh 300 give 200; with Units "Feet" in any case that becomes
            // 60.96, and any other units string returns 200 as is.
            double average = (grid.ValueHigh + grid.ValueLow)/2;
            if (grid.Units.ToLower() == "feet")
                return average * 0.3048;
            else
                return average;
        }
    }
}
