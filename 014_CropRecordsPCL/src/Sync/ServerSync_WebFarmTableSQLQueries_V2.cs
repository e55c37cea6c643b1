/*
 * Sends a device's query results back to the server. None of these classes uses opt-in, so
 * ClientDeviceID is serialized even though it has no [JsonProperty], and the attribute on Results
 * adds nothing.
 */
using System;
using System.Collections.Generic;
using Newtonsoft.Json;

namespace CropRecordsPCL.Sync
{
    public class ServerSync_SendClientDeviceQueriesResults_Request_V1
    {
        public Guid ClientDeviceID { get; set; } = Guid.Empty;
        [JsonProperty]
        public List<ServerSync_SendClientDeviceQueriesResults_Request_Row_V1> Results { get; set; } = new List<ServerSync_SendClientDeviceQueriesResults_Request_Row_V1>();
    }
    public class ServerSync_SendClientDeviceQueriesResults_Request_Row_V1
    {
        /// <summary>
        /// Each row repeats the device ID next to the request ID it answers.
        /// </summary>
        public Guid ClientDeviceQueryRequestID { get; set; } = Guid.Empty;
        public Guid ClientDeviceID { get; set; } = Guid.Empty;
        /// <summary>
        /// Holds the result as a string that defaults to "".
        /// </summary>
        public string ResultSQL { get; set; } = "";
    }
    public class ServerSync_SendClientDeviceQueriesResults_Result_V1
    {
        public bool Success { get; set; }
    }
}
