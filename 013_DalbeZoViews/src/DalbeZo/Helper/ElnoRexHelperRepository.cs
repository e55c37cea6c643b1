/*
 * Connects the desktop views to server requests and to local synced folders. The server wrappers
 * fetch date clusters, map date ranges, operation dates and crops, and image processing results.
 * Most of them turn a null or empty response into an empty collection or a new default object.
 * GetSwatMapPath chains GkFieldTopic, GetAllFileSyncTopicsForFieldId and
 * GetSwatMapPathFromFileSyncTopic to find the selected .kmz in a topic's "MobileApp" subfolder.
 * Other helpers find elevation grids, open save dialogs for CSV and SHP exports, filter date
 * clusters by activity dates, and stack a legend image above a coverage image in a PNG.
 */
namespace DalbeZo.Helper;

using CropRecordsClientDB;

using CropRecordsCore.FieldWorkOrder.Adapter;

using CropRecordsPCL;
using CropRecordsPCL.GIS;
using CropRecordsPCL.GIS.ElnoRex;
using CropRecordsPCL.Helper;
using CropRecordsPCL.Models;
using CropRecordsPCL.Models.FileSync;
using CropRecordsPCL.Models.ElnoRex;
using CropRecordsPCL.ServerConnection;
using CropRecordsPCL.ServerConnection.ElnoRex;
using CropRecordsPCL.ServerConnection.ElnoRex.ElnoRexImagesGetDateClusters;
using CropRecordsPCL.Sync;
using CropRecordsPCL.ElnoRex;
using CropRecordsPCL.TD;

using Microsoft.Win32;

using SkiaSharp;

using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading.Tasks;

[SRDITransientAsInterfaces]
public class ElnoRexHelperRepository : IElnoRexHelperRepository
{
    /// <summary>
    /// Every server request in this class is sent through this connection.
    /// </summary>
    private readonly MELLAREXServerConnection _serverConnection;
    /// <summary>
    /// Holds field state: SetField must run before SelectedMap is read, as
    /// GetSwatMapPathFromFileSyncTopic does.
    /// </summary>
    private readonly IFieldWorkOrder_SwatMapSelectedAdapter _swatMapSelectedAdapter;

    private const int MinImagesToDisplay = 50;

    public ElnoRexHelperRepository(MELLAREXServerConnection srServerConnection, IFieldWorkOrder_SwatMapSelectedAdapter swatMapSelectedAdapter)
    {
        this._serverConnection = srServerConnection;
        _swatMapSelectedAdapter = swatMapSelectedAdapter;
    }

    /// <summary>
    /// Returns the list stored under detectionType itself, not a copy, so changes the caller makes
    /// show up in the dictionary. An unknown key yields a new empty list, and a null key makes
    /// ContainsKey throw.
    /// </summary>
    public List<ZoneStatistics> GetZoneStatistics(Dictionary<string, List<ZoneStatistics>> zoneStatisticsListDictionary, string detectionType)
    {
        List<ZoneStatistics> zoneStatisticsList = new List<ZoneStatistics>();
        if (zoneStatisticsListDictionary.ContainsKey(detectionType))
        {
            zoneStatisticsList = zoneStatisticsListDictionary[detectionType];
        }

        return zoneStatisticsList;
    }

    /// <summary>
    /// Draws the legend on top and the coverage map below it, each centered horizontally, then
    /// writes the result as a PNG that replaces any existing file at resultImagePath.
    /// </summary>
    public void CombineLegendAndMapImages(string resultImagePath, ImageBuffer legendImage, ImageBuffer coverageImage)
    {
        // Convert ImageBuffer to SKBitmap for both legend and coverage images
        SKBitmap legendBitmap = legendImage.CreateSKBitmap();
        SKBitmap coverageBitmap = coverageImage.CreateSKBitmap();

        // Calculate dimensions for the new image
        int totalWidth = Math.Max(coverageBitmap.Width, legendBitmap.Width);
        // For example, a 300x40 legend and a 500x400 coverage give a 500x440 image: width is the
        // larger width and height is the sum of the heights.
        int totalHeight = coverageBitmap.Height + legendBitmap.Height;

        using (SKBitmap combinedBitmap = new SKBitmap(totalWidth, totalHeight))
        {
            using (SKCanvas canvas = new SKCanvas(combinedBitmap))
            {
                // Calculate positions to center-align the images
                float legendX = (totalWidth - legendBitmap.Width) / 2;
                // The offsets are computed with integer division before the float conversion, so
                // an odd difference rounds down. With widths 500 and 301, (500-301)/2 gives 99.
                float coverageX = (totalWidth - coverageBitmap.Width) / 2;

                // Draw the images at their center-aligned positions
                canvas.DrawBitmap(legendBitmap, legendX, 0);
                // The coverage image starts at y = legend height, directly under the legend. Areas
                // beside the narrower image are not drawn on.
                canvas.DrawBitmap(coverageBitmap, coverageX, legendBitmap.Height);
            }

            using (SKData data = combinedBitmap.Encode(SKEncodedImageFormat.Png, 100))
            using (FileStream stream = File.Create(resultImagePath))
            {
                data.SaveTo(stream);
            }
        }
    }

    public async Task<List<FileSyncTopicDesktop>> GetAllFileSyncTopicsForFieldId(Field field, ClientDeviceUser clientDeviceUser)
    {
        return await FieldManager.FileSyncTopics(field, clientDeviceUser);
    }

    /// <summary>
    /// Picks the first active "GK-Field" topic whose FarmID equals farmId, in the order
    /// FileSyncTopics returns them. Returns null when none matches.
    /// </summary>
    public async Task<FileSyncTopicDesktop> GkFieldTopic(Field field, Guid farmId, ClientDeviceUser clientDeviceUser)
    {
        return (await GetAllFileSyncTopicsForFieldId(field, clientDeviceUser))
            .FirstOrDefault(fst => fst.Active && fst.TopicType == "GK-Field" && fst.FarmID == farmId);
    }
    /// <summary>
    /// Searches only the top level of FolderPath/subFolder. A missing folder makes EnumerateFiles
    /// throw. Returns an empty string when no file matches.
    /// </summary>
    public string GetSwatMapPathFromFileSyncTopic(IFileSyncTopic gkFieldTopic, IField field, string subFolder)
    {
        string mapPath = string.Empty;
        var searchPath = Path.Combine(gkFieldTopic.FolderPath.ToString()!, subFolder);
        // Must come before SelectedMap is read in the loop, because the adapter answers for the
        // field set here.
        this._swatMapSelectedAdapter.SetField(field);
        foreach (var fileName in Directory.EnumerateFiles(searchPath))
        {
            // Both checks are exact, case-sensitive string comparisons, so a file named "Map.KMZ"
            // is not matched.
            if (Path.GetFileName(fileName) == this._swatMapSelectedAdapter.SelectedMap
                && Path.GetExtension(fileName) == ".kmz")
            {
                mapPath = fileName;
                break;
            }
        }

        return mapPath;
    }

    /// <summary>
    /// Gives a path only when a matching topic exists and its FolderPathOwner flag is set.
    /// Otherwise it returns "" without touching the file system.
    /// </summary>
    public async Task<string> GetSwatMapPath(Field field, Guid farmId, ClientDeviceUser clientDeviceUser)
    {
        string swatMapPath = "";
        FileSyncTopicDesktop? gkTopicDesktop = await this.GkFieldTopic(field, farmId, clientDeviceUser);
        if (gkTopicDesktop != null && gkTopicDesktop.FolderPathOwner)
        {
            swatMapPath = this.GetSwatMapPathFromFileSyncTopic(gkTopicDesktop, field, "MobileApp");
        }

        return swatMapPath;
    }

    public ElnoRexImageExporterCSV? ExportCsv(string fileName, int utmZone, bool isNorthernHemisphere)
    {
        SaveFileDialog saveFileDialog1 = new SaveFileDialog();
        saveFileDialog1.Filter = "Comma Separated Value File|*.csv";
        saveFileDialog1.FileName = fileName;
        // ShowDialog returns bool?, and comparing it to true treats both cancel and null as no
        // choice, which leads to a null return.
        if (saveFileDialog1.ShowDialog() == true)
        {
            // The exporter is built for the path the user picked, which may differ from the
            // suggested fileName.
            return new ElnoRexImageExporterCSV(saveFileDialog1.FileName, utmZone, isNorthernHemisphere, null);
        }

        return null;
    }

    /// <summary>
    /// Works like ExportCsv with a shapefile filter. It returns null when the dialog is cancelled.
    /// </summary>
    public ElnoRexImageExporterSHP? ExportShp(string fileName)
    {
        SaveFileDialog saveFileDialog1 = new SaveFileDialog();
        saveFileDialog1.Filter = "Shape File|*.shp";
        saveFileDialog1.FileName = fileName;
        if (saveFileDialog1.ShowDialog() == true)
        {
            return new ElnoRexImageExporterSHP(saveFileDialog1.FileName, null);
        }

        return null;
    }

    /// <summary>
    /// A grid counts only if all three of its files exist: .grd, .col_tab and .gdw. The Elevation
    /// set is preferred over the Lidar set. For example, if Elevation.col_tab is missing, the Lidar
    /// set is checked instead. If neither set is complete, the result is an empty string.
    /// </summary>
    public string GetElevationPath(IFileSyncTopic gkFieldTopic, string subFolder)
    {
        string elevationPath = string.Empty;
        var searchPath = Path.Combine(gkFieldTopic.FolderPath.ToString()!, subFolder);
        var elevationGrid = Path.Combine(searchPath, "Elevation.grd");
        var elevationPallet = Path.Combine(searchPath, "Elevation.col_tab");
        var elevationWorldFile = Path.Combine(searchPath, "Elevation.gdw");
        if (File.Exists(elevationGrid) && File.Exists(elevationPallet) && File.Exists(elevationWorldFile))
        {
            elevationPath = Path.Combine(searchPath, "Elevation.grd");
        }
        else
        {
            var lidarGrid = Path.Combine(searchPath, "Lidar.grd");
            var lidarPallet = Path.Combine(searchPath, "Lidar.col_tab");
            var lidarWorldFile = Path.Combine(searchPath, "Lidar.gdw");
            if (File.Exists(lidarGrid) && File.Exists(lidarPallet) && File.Exists(lidarWorldFile))
            {
                elevationPath = Path.Combine(searchPath, "Lidar.grd");
            }
        }

        return elevationPath;
    }

    public CRKmz CreateKmzFromPath(string kmzPath)
    {
        return new CRKmz(kmzPath);
    }

    /// <summary>
    /// A null operation date gives an empty set. Repeated activity dates collapse to a single
    /// entry.
    /// </summary>
    public HashSet<DateTime> GetSelectedOperationActivityDates(ElnoRexOperationDate? currentOperationDate)
    {
        HashSet<DateTime> dateList = new HashSet<DateTime>();
        if (currentOperationDate is null)
        {
            return dateList;
        }

        foreach (DateTime activityDate in currentOperationDate.ActivityDates)
        {
            dateList.Add(activityDate);
        }

        return dateList;
    }

    /// <summary>
    /// Keeps only the clusters whose key is in activityDates. Matching uses exact DateTime
    /// equality, so dates that differ in time of day do not match. Null clusters give an empty
    /// ImageDateCluster.
    /// </summary>
    public ImageDateCluster GetDateClustersForActivityDates(ImageDateCluster? dateClusters, HashSet<DateTime> activityDates)
    {
        ImageDateCluster activityDateClusters = new ImageDateCluster();
        if (dateClusters is null)
        {
            return activityDateClusters;
        }

        foreach (var item in dateClusters)
        {
            if (activityDates.Contains(item.Key))
            {
                activityDateClusters.Add(item.Key, item.Value);
            }
        }

        return activityDateClusters;
    }

    /// <summary>
    /// Each inner list holds exactly two entries, the start and end of one MapDates range, in
    /// MapDates order.
    /// </summary>
    public async Task<List<List<DateTime>>> GetDateClusterGroups(IField field, bool includeJunk)
    {
        List<List<DateTime>> groups = new();
        var result = await GetElnoRexImagesDateClustersForFieldIdRequest.GetElnoRexImagesDateClustersForFieldId(
            this._serverConnection, field.FieldID, includeJunk);
        // The empty-result check looks at DateClusters, not MapDates, so any map ranges that come
        // with empty clusters are dropped here and in GetElnoRexMaps.
        if (result == null || result.DateClusters.Count == 0)
        {
            return groups;
        }

        var mapDates = result.MapDates;
        var workingGroups = new List<List<DateTime>>();
        foreach ((DateTime Start, DateTime End) in mapDates)
        {
            var workingGroup = new List<DateTime> { Start, End };
            workingGroups.Add(workingGroup);
        }

        return workingGroups;
    }

    /// <summary>
    /// On success, returns the response's DateClusters dictionary itself rather than a copy.
    /// </summary>
    public async Task<Dictionary<DateTime, long>> GetElnoRexImageDays(IField field, bool includeJunk)
    {
        Dictionary<DateTime, long> dict = new();
        var result = await GetElnoRexImagesDateClustersForFieldIdRequest.GetElnoRexImagesDateClustersForFieldId(
            this._serverConnection, field.FieldID, includeJunk);
        if (result == null || result.DateClusters.Count == 0)
        {
            return dict;
        }

        return result.DateClusters;
    }

    /// <summary>
    /// Fetches one calendar year of data for the field. Null or empty Data gives a new empty
    /// dictionary.
    /// </summary>
    public async Task<Dictionary<DateTime, long>> GetElnoRexOperationDates(IField field, int year)
    {
        Dictionary<DateTime, long> dict = new();
        var result = await CropRecordsPCL.ServerConnection.ElnoRex.GetElnoRexImageDateClustersForFieldIdAndYearRequest.GetElnoRexImageDateClustersForFieldIdAndYearRequest.GetElnoRexImagesDateClustersForFieldIdAndYear(
            this._serverConnection, field.FieldID, year);
        if (result == null || result.Data.Count == 0)
        {
            return dict;
        }

        return result.Data;
    }

    /// <summary>
    /// Returns the whole response object on success. A null response or empty Data gives a newly
    /// built default DTO.
    /// </summary>
    public async Task<GetElnoRexOperationDatesAndCropsForFieldInDateRangeResultDTO> GetElnoRexOperationDatesAndCropsForFieldInDateRange(IField field, DateTime start, DateTime end)
    {
        GetElnoRexOperationDatesAndCropsForFieldInDateRangeResultDTO dict = new();

        var result = await GetElnoRexOperationDatesAndCropsForFieldInDateRangeRequest.GetElnoRexOperationDatesAndCropsForFieldInDateRange(
            this._serverConnection, field.FieldID, start, end);
        if (result == null || result.Data.Count == 0)
        {
            return dict;
        }

        return result;
    }

    /// <summary>
    /// Same as GetElnoRexOperationDatesAndCropsForFieldInDateRange, except that elnoRexName is also
    /// passed to the request.
    /// </summary>
    public async Task<GetElnoRexOperationDatesAndCropsForFieldInDateRangeResultDTO> GetElnoRexOperationDatesAndCropsForSingleElnoRexAndField(string elnoRexName, IField field, DateTime start, DateTime end)
    {
        GetElnoRexOperationDatesAndCropsForFieldInDateRangeResultDTO dict = new();

        var result = await GetElnoRexOperationDatesAndCropsForFieldInDateRangeRequest.GetElnoRexOperationDatesAndCropsForSingleElnoRexAndField(
            this._serverConnection, elnoRexName, field.FieldID, start, end);
        if (result == null || result.Data.Count == 0)
        {
            return dict;
        }

        return result;
    }

    /// <summary>
    /// Builds one model per MapDates range, with only ActivityStartDate and ActivityEndDate set.
    /// </summary>
    public async Task<List<ElnoRexMapModel>> GetElnoRexMaps(IField field, bool includeJunk)
    {
        List<ElnoRexMapModel> mapList = new List<ElnoRexMapModel>();
        var result = await GetElnoRexImagesDateClustersForFieldIdRequest.GetElnoRexImagesDateClustersForFieldId(
            this._serverConnection, field.FieldID, includeJunk);
        if (result == null || result.DateClusters.Count == 0)
        {
            return mapList;
        }

        var mapDates = result.MapDates;
        foreach ((DateTime start, DateTime end) in mapDates)
        {
            ElnoRexMapModel map = new ElnoRexMapModel()
            {
                ActivityStartDate = start,
                ActivityEndDate = end,
            };
            mapList.Add(map);
        }

        return mapList;
    }

    /// <summary>
    /// The SortedDictionary lists keys in ascending date order no matter how the server ordered
    /// them.
    /// </summary>
    public async Task<SortedDictionary<DateTime, long>> GetDatesWithImages(IField field, bool includeJunk)
    {
        var result = await GetElnoRexImagesDateClustersForFieldIdRequest.GetElnoRexImagesDateClustersForFieldId(
            this._serverConnection, field.FieldID, includeJunk);
        if (result == null || result.DateClusters.Count == 0)
        {
            return new SortedDictionary<DateTime, long>();
        }

        return new SortedDictionary<DateTime, long>(
            result.DateClusters.OrderBy(entry => entry.Key).ToDictionary(entry => entry.Key, entry => entry.Value));
    }

    /// <summary>
    /// Passes the image IDs and model requests straight to the server call and returns its result
    /// unchanged.
    /// </summary>
    public async Task<ProcessElnoRexImagesResultDTO> ProcessElnoRexImages(List<Guid> images, List<ServerSync_ElnoRex_AIModel_Request_V1> aiModels)
    {
        return await ProcessElnoRexImagesRequest.ProcessElnoRexImages(this._serverConnection, images, aiModels);
    }
}
