/*
 * Finds which SWAT map zone a latitude/longitude falls in, and computes per-zone acre statistics,
 * from a Surfer .grd grid fetched through a file-sync adapter. Both public methods first resolve a
 * local read path, then load the grid from it, and return fixed fallback values when no path comes
 * back or loading fails.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Threading.Tasks;
using CropRecordsPCL.GIS.SurferGrid.SpecificGrids;
using CropRecordsPCL.GIS.SurferGrid;
using CropRecordsPCL.Models.FileSync;

namespace CropRecordsPCL.WaterModel;

[SRDISingleton]
public class SwatMapsGridFileAndZoneLocator
{
    SwatMapGridZoneFinder btl;

    public SwatMapsGridFileAndZoneLocator(SwatMapGridZoneFinder swatMapGridZoneFinder)
    {
        btl = swatMapGridZoneFinder;
    }

    public async Task<int> GetSwatMapsZone(
        FileSyncTopicAdapter gkFieldTopicAdapter,
        string swatMapGridFilePath,
        double lat,
        double lon)
    {
        var swatMapGridFileReadPath = await DownloadGrdFile(gkFieldTopicAdapter, swatMapGridFilePath);
        // A null read path returns 5 immediately, without loading any grid; a load or lookup
        // exception returns 0 instead.
        if (swatMapGridFileReadPath == null)
            return 5;
        try
        {
            return GetSwatZone(swatMapGridFileReadPath, lat, lon);
        }
        catch (Exception e)
        {
            return 0;
        }
    }

    public async Task<SwatMapGridAcresStats> GetSwatZoneAcres(
        FileSyncTopicAdapter gkFieldTopicAdapter,
        string swatMapGridFilePath)
    {
        var swatMapGridFileReadPath = await DownloadGrdFile(gkFieldTopicAdapter, swatMapGridFilePath);
        var answer=new SwatMapGridAcresStats();
        // Both the missing-file case and the exception case return the same default-constructed
        // stats object.
        if (swatMapGridFileReadPath == null)
            return answer; 
        try
        {
            return SwatMapGridAcresStatsCalculator.CalculateAcresStats(GridLoader.LoadGridFromFile<SwatMapGrid>(swatMapGridFileReadPath.FullPath));
        }
        catch (Exception e)
        {
            return answer;
        }
    }

    private int GetSwatZone(FileReadPath swatMapGridFilePath, double lat, double lon)
    {
        var swatMapGrid = GridLoader.LoadGridFromFile<SwatMapGrid>(swatMapGridFilePath.FullPath);
        // SetUTM is applied to the loaded grid with the same coordinates before the zone lookup.
        GridUTMFromLatLon.SetUTM(swatMapGrid, lat, lon);
        return btl.GetZoneForLatLon(swatMapGrid, lat, lon);
    }

    private async Task<FileReadPath> DownloadGrdFile(FileSyncTopicAdapter gkFieldTopicAdapter,
        string swatMapGridFilePath)
    {
        var filePaths = new List<string>();
        filePaths.Add(swatMapGridFilePath);
        // Replace swaps every ".grd" in the path, so a path without ".grd" produces three
        // identical entries.
        filePaths.Add(swatMapGridFilePath.Replace(".grd", ".gdw"));
        filePaths.Add(swatMapGridFilePath.Replace(".grd", ".COL_TAB"));
        FileReadPath swatMapGridFileReadPath = null;
        var downloadMapsTasks = new List<Task>
        {
            Task.Run(async () =>
            {
                var sw = Stopwatch.StartNew();
                // The three companion paths are requested together, but only the first returned
                // read path is kept. The lambda writes the captured local, which is read after
                // WhenAll completes.
                swatMapGridFileReadPath = gkFieldTopicAdapter.GetFileReadPaths(filePaths)[0];
                sw.Stop();
                return;
            })
        };

        await Task.WhenAll(downloadMapsTasks).ConfigureAwait(false);
        return swatMapGridFileReadPath;
    }
}
