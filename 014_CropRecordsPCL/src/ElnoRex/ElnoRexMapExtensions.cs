/*
 * Extension methods on IElnoRexMap copy map fields to and from DTOs, build the file-sync names for
 * each detection type's map outputs, and parse the map's Statistics JSON. Statistics links these
 * parts: GetDetectionTypeZoneStats reads it as an object keyed by detection type, and the
 * parameterless GetFileSyncPaths uses those keys to list one KMZ and GDW path pair per type. File
 * names depend only on the detection type and ActivityDateEnd, so two maps that share both resolve
 * to the same names.
 */
using CropRecordsPCL.GIS.SurferGrid;
using CropRecordsPCL.Models.ElnoRex;
using Newtonsoft.Json;
using System.Text.Json;

namespace CropRecordsPCL.ElnoRex
{
    public static class ElnoRexMapExtensions
    {
        public static ElnoRexMapDto ToDto(this IElnoRexMap source)
        {
            return new ElnoRexMapDto
            {
                ElnoRexMapID = source.ElnoRexMapID,
                FieldID = source.FieldID,
                Processed = source.Processed,
                ActivityDateStart = source.ActivityDateStart,
                ActivityDateEnd = source.ActivityDateEnd,
                MapsGenerated = source.MapsGenerated,
                Statistics = source.Statistics,
                UpdatedDate = source.UpdatedDate,
                CreatedDate = source.CreatedDate,
                Merged = source.Merged,
            };
        }

        /// <summary>
        /// Copies every field except ElnoRexMapID unless includeId is true, so by default an
        /// existing target keeps its own ID.
        /// </summary>
        public static void FromDto(this IElnoRexMap target, IElnoRexMap source, bool includeId = false)
        {
            target.FieldID = source.FieldID;
            target.Processed = source.Processed;
            target.ActivityDateStart = source.ActivityDateStart;
            target.ActivityDateEnd = source.ActivityDateEnd;
            target.MapsGenerated = source.MapsGenerated;
            target.Statistics = source.Statistics;
            target.UpdatedDate = source.UpdatedDate;
            target.CreatedDate = source.CreatedDate;
            target.Merged = source.Merged;

            if (includeId)
            {
                target.ElnoRexMapID = source.ElnoRexMapID;
            }
        }

        #region File Sync

        /// <summary>
        /// Names take the form type_yyyyMMdd from ActivityDateEnd; "plantspers" is redirected to
        /// "plantspera", so both detection types share one set of files.
        /// </summary>
        private static string GetFileSyncFileName(this IElnoRexMap source, string detectionType)
        {
            if (detectionType == "plantspers")
            {
                return source.GetFileSyncFileName("plantspera");
            }

            return $"{detectionType}_{source.ActivityDateEnd.ToString("yyyyMMdd")}";
        }

        public static string GetLabel(this IElnoRexMap source, string detectionType)
        {
            return $"SWAT CAM - {source.ActivityDateEnd.ToString("yyyy-MM-dd")} - {detectionType}";
        }

        public static string GetFileName(this IElnoRexMap source, string detectionType, string ext = "")
        {
            return $"{GetFileSyncFileName(source, detectionType)}{ext}";
        }

        public static string GetFileSyncKmzPath(this IElnoRexMap source, string detectionType)
        {
            return GetFileName(source, detectionType, ".kmz");
        }

        public static string GetFileSyncGrdPath(this IElnoRexMap source, string detectionType)
        {
            return GetFileName(source, detectionType, ".grd");
        }

        public static string GetFileSyncGdwPath(this IElnoRexMap source, string detectionType)
        {
            return GetFileName(source, detectionType, ".gdw");
        }

        public static string GetFileSyncColTabPath(this IElnoRexMap source, string detectionType)
        {
            // The extension is upper-cased here, so this path ends in .COL_TAB while the other
            // paths stay lower case.
            return GetFileName(source, detectionType, ".col_tab".ToUpper());
        }

        public static (string KmzPath, string GrdPath, string GdwPath, string ColorFilePath) GetFileSyncPaths(this IElnoRexMap source, string detectionType)
        {
            return (
                source.GetFileSyncKmzPath(detectionType)
                , source.GetFileSyncGrdPath(detectionType)
                , source.GetFileSyncGdwPath(detectionType)
                , source.GetFileSyncColTabPath(detectionType)
            );
        }

        public static (string KmzPath, string GdwPath)[] GetFileSyncPaths(this IElnoRexMap source)
        {
            // Only detection types present in the parsed Statistics produce entries; empty or
            // unparseable statistics give an empty array.
            return source.GetDetectionTypeZoneStats()
                .Select(x =>
                (
                    source.GetFileSyncKmzPath(x.DetectionType),
                    source.GetFileSyncGdwPath(x.DetectionType)
                )).ToArray();
        }
        #endregion

        public static DetectionTypeZoneStatistics[] GetDetectionTypeZoneStats(this IElnoRexMap source)
        {
            try
            {
                // Statistics is expected to be a JSON object mapping each detection type to an
                // array of zone statistics, the shape that
                // DetectionTypeZoneStatisticsExtensions.ToJson writes.
                var statistics = JsonConvert.DeserializeObject<Dictionary<string, ZoneStatistics[]>>(source.Statistics);
                // A JSON literal null deserializes to null rather than throwing.
                if (statistics == null)
                {
                    return Array.Empty<DetectionTypeZoneStatistics>();
                }

                return statistics
                    .Select(kvp => new DetectionTypeZoneStatistics
                    {
                        DetectionType = kvp.Key,
                        ZoneStatistics = kvp.Value,
                    }).ToArray();
            }
            catch (Exception)
            {
                // Any parse failure, such as malformed JSON, is swallowed and reported as having
                // no statistics.
                return Array.Empty<DetectionTypeZoneStatistics>();
            }
        }
    }
}
