/*
 * Resolves read paths for five map grids used by a field: the zone map named by the caller, plus
 * elevation, lidar, millimetres-of-rain-to-flood and flow accumulation grids at fixed relative
 * paths. For each grid it lists the .grd file with its .gdw and .COL_TAB companions, asks the
 * field's topic adapter for read paths, and keeps the first. The five lookups run concurrently,
 * and each writes only its own property.
 */
using CropRecordsPCL.Models.FileSync;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace CropRecordsPCL.WaterModel
{
    public class HydrologyMaps_Generator_FieldMaps
    {
        /// <summary>
        /// These properties are set only by Load and keep their default value until its matching
        /// lookup finishes.
        /// </summary>
        public FileReadPath ZoneMapFileReadPath { get; private set; }
        public FileReadPath ElevationGridFileReadPath { get; private set; }
        public FileReadPath LidarGridFileReadPath { get; private set; }
        public FileReadPath MMToFloodGridFileReadPath { get; private set; }
        public FileReadPath FambpGridFileReadPath { get; private set; }

        public async Task Load(FileSyncTopicAdapter gkFieldTopicAdapter, string zoneMapPath)
        {
            // Replace swaps every .grd occurrence, not just the extension. For example,
            // Zones\z.grd yields Zones\z.gdw and Zones\z.COL_TAB.
            var zoneMapPaths = new List<string>();
            zoneMapPaths.Add(zoneMapPath);
            zoneMapPaths.Add(zoneMapPath.Replace(".grd", ".gdw"));
            zoneMapPaths.Add(zoneMapPath.Replace(".grd", ".COL_TAB"));

            var elevationGridPaths = new List<string>();
            // Unlike the zone map, the other four grids use hard-coded relative paths and take
            // nothing from the caller.
            var elevationGridPathsTemp = @"MapsData\Elevation.grd";
            elevationGridPaths.Add(@elevationGridPathsTemp);
            elevationGridPaths.Add(@elevationGridPathsTemp.Replace(".grd", ".gdw"));
            elevationGridPaths.Add(@elevationGridPathsTemp.Replace(".grd", ".COL_TAB"));

            var lidarGridPaths = new List<string>();
            var lidarGridPathsTemp = @"MapsData\Lidar.grd";
            lidarGridPaths.Add(@lidarGridPathsTemp);
            lidarGridPaths.Add(@lidarGridPathsTemp.Replace(".grd", ".gdw"));
            lidarGridPaths.Add(@lidarGridPathsTemp.Replace(".grd", ".COL_TAB"));

            var mmToFloodGridPaths = new List<string>();
            var mmToFloodGridPathsTemp = @"MapsData\BRANELORWatershed\BRANELOR-mm_of_Rain_To_Flood.grd";
            mmToFloodGridPaths.Add(@mmToFloodGridPathsTemp);
            mmToFloodGridPaths.Add(@mmToFloodGridPathsTemp.Replace(".grd", ".gdw"));
            mmToFloodGridPaths.Add(@mmToFloodGridPathsTemp.Replace(".grd", ".COL_TAB"));

            var fambpGridPaths = new List<string>();
            var fambpGridPathsTemp = @"MapsData\BRANELORWatershed\BRANELOR-FlowAccumulationMainBetterPadded.grd";
            fambpGridPaths.Add(fambpGridPathsTemp);
            fambpGridPaths.Add(fambpGridPathsTemp.Replace(".grd", ".gdw"));
            fambpGridPaths.Add(fambpGridPathsTemp.Replace(".grd", ".COL_TAB"));

            // Task.WhenAll waits for all five lookups. If any lookup throws, the awaited task
            // faults, but properties already set by lookups that succeeded stay set.
            await Task.WhenAll(new List<Task>
            {
                Task.Run(async () =>
                {

                    var sw = System.Diagnostics.Stopwatch.StartNew();
                    // Only index 0 of the adapter's returned list is kept; the .gdw and .COL_TAB
                    // entries are passed in but not stored.
                    ZoneMapFileReadPath = gkFieldTopicAdapter.GetFileReadPaths(zoneMapPaths)[0];
                    sw.Stop();

                }),
                Task.Run(async () =>
                {

                    var sw = System.Diagnostics.Stopwatch.StartNew();
                    ElevationGridFileReadPath = gkFieldTopicAdapter.GetFileReadPaths(elevationGridPaths)[0];
                    sw.Stop();

                }),
                Task.Run(async () =>
                {

                    var sw = System.Diagnostics.Stopwatch.StartNew();
                    LidarGridFileReadPath = gkFieldTopicAdapter.GetFileReadPaths(lidarGridPaths)[0];
                    sw.Stop();

                }),
                Task.Run(async () =>
                {

                    var sw = System.Diagnostics.Stopwatch.StartNew();
                    MMToFloodGridFileReadPath = gkFieldTopicAdapter.GetFileReadPaths(mmToFloodGridPaths)[0];
                    sw.Stop();

                }),
                Task.Run(async () =>
                {

                    var sw = System.Diagnostics.Stopwatch.StartNew();
                    FambpGridFileReadPath = gkFieldTopicAdapter.GetFileReadPaths(fambpGridPaths)[0];
                    sw.Stop();

                })
            }).ConfigureAwait(false);
        }


    }
}
