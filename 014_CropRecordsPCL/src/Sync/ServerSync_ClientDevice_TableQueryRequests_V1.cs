/*
 * Defines the request and response used to fetch a client device's pending queries, each with a
 * target database name and SQL text. None of these classes uses opt-in, so Newtonsoft.Json
 * serializes every public property, and the [JsonProperty] on Requests has no further effect.
 */
using System;
using System.Collections.Generic;
using Newtonsoft.Json;

namespace CropRecordsPCL.Sync
{
    public class ServerSync_GetClientDeviceQueries_Request_V1
    {
        public Guid ClientDeviceID { get; set; } = Guid.Empty;
    }

    public class ServerSync_GetClientDeviceQueries_Result_V1
    {
        [JsonProperty]
        public List<ServerSync_GetClientDeviceQueries_Result_Row_V1> Requests { get; set; } = new List<ServerSync_GetClientDeviceQueries_Result_Row_V1>();
    }
    public class ServerSync_GetClientDeviceQueries_Result_Row_V1
    {
        /// <summary>
        /// Each row pairs a request ID with its device, and both strings default to "".
        /// </summary>
        public Guid ClientDeviceQueryRequestID { get; set; } = Guid.Empty;
        public Guid ClientDeviceID { get; set; } = Guid.Empty;
        public string WhichDatabase { get; set; } = "";
        public string RequestSQL { get; set; } = "";
    }
}
