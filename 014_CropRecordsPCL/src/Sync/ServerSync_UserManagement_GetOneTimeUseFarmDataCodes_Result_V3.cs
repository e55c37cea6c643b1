/*
 * Result of a user listing: a success flag and a list of user rows named SwatMapBuilders. Each row
 * holds user and contact IDs, names, a username, a company name and a nested list of farm rows
 * with farm and farm-contact IDs and names. The row types use public fields rather than
 * properties; Json.NET still writes them because each one is marked JsonProperty.
 */
using System;
using Newtonsoft.Json;
using System.Collections.Generic;

namespace CropRecordsPCL.Sync
{
    [JsonObject(MemberSerialization.OptIn)]
    public class ServerSync_GetSwatMapBuilderUsersResult_V1
    {
        [JsonProperty]
        public bool Success { get; set; }

        [JsonProperty]
        public List<ServerSync_GetSwatMapBuilderUsers_Row_V1> SwatMapBuilders { get; set; } = new List<ServerSync_GetSwatMapBuilderUsers_Row_V1>();
           
    }

    [JsonObject(MemberSerialization.OptIn)]
    public class ServerSync_GetSwatMapBuilderUsers_Row_V1
    {
        [JsonProperty]
        public Guid UserID;

        [JsonProperty]
        public Guid ContactID;

        [JsonProperty]
        public string ContactFirstName;

        [JsonProperty]
        public string ContactLastName;

        [JsonProperty]
        public string Username;

        [JsonProperty]
        public string CompanyName;

        /// <summary>
        /// Farms has no initializer, so it is null until it is assigned or deserialized.
        /// </summary>
        [JsonProperty]
        public List<ServerSync_GetSwatMapBuilderUsers_Farm_Row_V1> Farms;
    }

    [JsonObject(MemberSerialization.OptIn)]
    public class ServerSync_GetSwatMapBuilderUsers_Farm_Row_V1
    {
        [JsonProperty]
        public Guid FarmID;
        [JsonProperty]
        public Guid FarmContactID;
        [JsonProperty]
        public string FirstName;
        [JsonProperty]
        public string LastName;
    }
}
