/*
 * Declares the helper the SWAT Cam screens use for field folders, image days and image processing:
 * finding zone statistics, map, elevation and KMZ files, listing a field's image days and
 * operation dates, and processing images. Most members are asynchronous Tasks.
 */
namespace DalbeZo.Helper;

using CropRecordsClientDB;

using CropRecordsPCL;
using CropRecordsPCL.GIS;
using CropRecordsPCL.GIS.ElnoRex;
using CropRecordsPCL.Models;
using CropRecordsPCL.Models.FileSync;
using CropRecordsPCL.Models.ElnoRex;
using CropRecordsPCL.ServerConnection;
using CropRecordsPCL.ServerConnection.ElnoRex;
using CropRecordsPCL.ServerConnection.ElnoRex.ElnoRexImagesGetDateClusters;
using CropRecordsPCL.Sync;
using CropRecordsPCL.ElnoRex;
using CropRecordsPCL.TD;

using System;
using System.Collections.Generic;
using System.Threading.Tasks;

/// <summary>
/// The SWAT Cam screens' helper for field folders, image days and image processing (ElnoRexHelperRepository).
/// </summary>
public interface IElnoRexHelperRepository
{
    /// <summary>
    /// The statistics are picked from a dictionary of lists keyed by string, using detectionType.
    /// </summary>
    List<ZoneStatistics> GetZoneStatistics(Dictionary<string, List<ZoneStatistics>> zoneStatisticsListDictionary, string detectionType);
    Task<string> GetSwatMapPath(Field field, Guid farmId, ClientDeviceUser clientDeviceUser);
    string GetElevationPath(IFileSyncTopic gkFieldTopic, string subFolder);
    CRKmz CreateKmzFromPath(string kmzPath);
    /// <summary>
    /// The result maps each image day to a long value; includeJunk is passed in by the caller.
    /// </summary>
    Task<Dictionary<DateTime, long>> GetElnoRexImageDays(IField field, bool includeJunk);
    Task<GetElnoRexOperationDatesAndCropsForFieldInDateRangeResultDTO> GetElnoRexOperationDatesAndCropsForFieldInDateRange(IField field, DateTime start, DateTime end);
    /// <summary>
    /// Like the method above, but for one named unit and one field within the date range.
    /// </summary>
    Task<GetElnoRexOperationDatesAndCropsForFieldInDateRangeResultDTO> GetElnoRexOperationDatesAndCropsForSingleElnoRexAndField(string elnoRexName, IField field, DateTime start, DateTime end);
    /// <summary>
    /// Takes image IDs and the AI models to run on them.
    /// </summary>
    Task<ProcessElnoRexImagesResultDTO> ProcessElnoRexImages(List<Guid> images, List<ServerSync_ElnoRex_AIModel_Request_V1> aiModels);
}
