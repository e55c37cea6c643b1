/*
 * Collects the outcome of a hydrology map run for JSON output: a success flag, depth, errors and
 * warnings, debug messages and elapsed time.
 */
using System.Collections.Generic;
using System.Diagnostics;
using Newtonsoft.Json;

namespace CropRecordsPCL.WaterModel
{
    /// <summary>
    /// OptIn serialization writes only members marked JsonProperty, so the stopwatch field is left
    /// out.
    /// </summary>
    [JsonObject(MemberSerialization.OptIn)]
    public class HydrologyMaps_Generator_Result
    {
        [JsonProperty] public bool Success { get; set; }
        [JsonProperty] public string DepthGridDepth { get; set; } = "";
        [JsonProperty] public List<HydrologyMaps_Error> ErrorsAndWarnings { get; set; } = new List<HydrologyMaps_Error>();
        [JsonProperty] public List<string> DebugMessages { get; set; } = new List<string>();

        private Stopwatch _stopwatch;
        [JsonProperty] public long ElapsedMilliseconds { get; set; }

        public void StartTiming()
        {
            // Calling this again discards the earlier stopwatch and restarts timing from zero.
            _stopwatch = Stopwatch.StartNew();
        }

        /// <summary>
        /// Copies the elapsed time without stopping the stopwatch, so a later call records a larger
        /// value. If StartTiming was never called, it returns and ElapsedMilliseconds keeps its
        /// current value.
        /// </summary>
        public void StopTiming()
        {
            if (_stopwatch == null)
            {
                return;
            }
            ElapsedMilliseconds = _stopwatch.ElapsedMilliseconds;
        }
    }
}
