/*
 * Request and reply for a contact's changed timestamp. The request names a ContactID, and the
 * reply gives Errors, Success, an error message and a tick count.
 */
using System;
using Newtonsoft.Json;

namespace CropRecordsPCL.Sync
{
    [JsonObject(MemberSerialization.OptIn)]
    public class FileSync_GetFileSyncContactChangedTimeStamp_Request_v1
    {
        //DTO object
        [JsonProperty]
        public Guid ContactID { get; set; } = Guid.Empty;
    }


    [JsonObject(MemberSerialization.OptIn)]
    public class FileSync_GetFileSyncContactChangedTimeStamp_RequestResult_v1
    {
        //DTO object
        [JsonProperty]
        public bool Errors { get; set; }
        [JsonProperty]
        public bool Success { get; set; }
        [JsonProperty]
        public string ErrorMessage { get; set; } = "";
        /// <summary>
        /// Ticks as a long; 0 if the reply omits it.
        /// </summary>
        [JsonProperty]
        public long TimeStampTicks { get; set; }
    }
}
