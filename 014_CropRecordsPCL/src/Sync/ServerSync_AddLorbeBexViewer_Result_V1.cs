/*
 * Result reporting one success flag, which stays false unless a response sets it.
 */
using Newtonsoft.Json;

namespace CropRecordsPCL.Sync
{
    public class ServerSync_AddLorbeBexViewer_Result_V1
    {
        [JsonProperty]
        public bool Success { get; set; } = false;
    }
}
