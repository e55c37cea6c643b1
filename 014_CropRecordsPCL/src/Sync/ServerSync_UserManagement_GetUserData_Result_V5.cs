/*
 * Holds two pieces of user data. The first is a contact with its company IDs and names; it has no
 * Json.NET attributes, so all of its public properties are serialized by default. The second is an
 * opt-in device entry that records a client device's sync flags, its initialized and
 * decommissioned state, its last access time stamp as a long, and the version and platform it last
 * reported.
 */
using System;

using Newtonsoft.Json;

namespace CropRecordsPCL.Sync
{
    public class ServerSync_UserManagement_GetUserData_Contact_V1
    {
        public System.Guid ContactID { get; set; } = Guid.Empty;
        public System.Guid CompanyID { get; set; } = Guid.Empty;
        public string CompanyType { get; set; } = "";
        public string FirstName { get; set; } = "";
        public string LastName { get; set; } = "";
        public string CompanyName { get; set; } = "";
    }

    [JsonObject(MemberSerialization.OptIn)]
    public class ServerSync_UserManagement_GetUserData_Device_User_V1
    {
        [JsonProperty]
        public System.Guid ClientDeviceID { get; set; } = Guid.Empty;
        [JsonProperty]
        public bool SyncAll { get; set; } = false;
        [JsonProperty]
        public bool SyncAllFarms { get; set; } = false;
        [JsonProperty]
        public bool Initialized { get; set; } = false;
        [JsonProperty]
        public bool Decommissioned { get; set; } = false;
        [JsonProperty]
        public long LastAccessTimeStamp { get; set; } = 0;
        [JsonProperty]
        public string DeviceDescription { get; set; } = "";
        [JsonProperty]
        public string LastAccessVersion { get; set; } = "";
        [JsonProperty]
        public string LastAccessPlatform { get; set; } = "";
    }


}
