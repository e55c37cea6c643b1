/*
 * Pairs a detection type with its per-zone statistics, and serializes a set of them as one JSON
 * object keyed by detection type.
 */
using System.Text.Json;

namespace CropRecordsPCL.ElnoRex
{
    public class DetectionTypeZoneStatistics
    {
        public string DetectionType { get; set; } = string.Empty;

        public ZoneStatistics[] ZoneStatistics { get; set; } = Array.Empty<ZoneStatistics>();
    }
    public static class DetectionTypeZoneStatisticsExtensions
    {
        public static string ToJson(this IEnumerable<DetectionTypeZoneStatistics> source)
        {
            // Duplicate DetectionType values make ToDictionary throw.
            return JsonSerializer.Serialize(source.ToDictionary(x => x.DetectionType, x => x.ZoneStatistics));
        }
    }
}
