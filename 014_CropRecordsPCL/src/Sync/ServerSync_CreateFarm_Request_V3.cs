/*
 * Carries the data for creating a farm over sync: a consultant request that names a grower and a
 * contact, a result with separate outcome flags, and a shorter request holding only the farm's
 * basic details. The first two types have no Json.NET attributes, so Json.NET writes all of their
 * public properties by default.
 */
using System;

using Newtonsoft.Json;

namespace CropRecordsPCL.Sync
{
    public class ServerSync_ConsultantCreateFarmRequest_V1
    {
        public string FarmName { get; set; } = "";

        public string Location { get; set; } = "";

        public string TimeZone { get; set; } = "";

        public string Country { get; set; } = "";

        public Guid GrowerId { get; set; } = Guid.Empty;

        public string AcresUnit { get; set; } = "";

        public string FileSyncDirectoryName { get; set; } = "";

        public string FirstName { get; set; } = "";

        public string LastName { get; set; } = "";

        public string Email { get; set; } = "";
    }

    /// <summary>
    /// Success, Errors, FarmAlreadyExists and AccessDenied are independent flags, and nothing here
    /// keeps them exclusive.
    /// </summary>
    public class ServerSync_ConsultantCreateFarmResult_V1
    {
        public bool Success { get; set; }

        public bool Errors { get; set; }

        public bool FarmAlreadyExists { get; set; }

        public bool AccessDenied { get; set; }

        public string FarmName { get; set; } = "";

        public System.Guid FarmID { get; set; } = Guid.Empty;

        public string ErrorMessage { get; set; } = "";
    }

    /// <summary>
    /// Uses opt-in serialization, so only members marked JsonProperty are written or read.
    /// </summary>
    [JsonObject(MemberSerialization.OptIn)]
    public class ServerSync_CreateFarmRequest_V2
    {
        [JsonProperty]
        public string FarmName { get; set; } = "";

        [JsonProperty]
        public string Location { get; set; } = "";

        [JsonProperty]
        public string TimeZone { get; set; } = "";

        /// <summary>
        /// Required.Default lets Country be missing from incoming JSON without an error, just like
        /// the other three members.
        /// </summary>
        [JsonProperty(Required = Required.Default)]
        public string Country { get; set; } = "";
    }
}
