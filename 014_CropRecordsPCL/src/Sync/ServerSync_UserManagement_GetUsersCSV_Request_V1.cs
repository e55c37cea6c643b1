/*
 * A request with no properties for the users CSV, and a result that carries the CSV as one string,
 * empty rather than null by default.
 */
using Newtonsoft.Json;

namespace CropRecordsPCL.Sync
{
    [JsonObject(MemberSerialization.OptIn)]
    public class ServerSync_UserManagement_GetUsersCSV_Request_V1
    {
        public ServerSync_UserManagement_GetUsersCSV_Request_V1()
        {

        }
    }

    [JsonObject(MemberSerialization.OptIn)]
    public class ServerSync_UserManagement_GetUsersCSV_Result_V1
    {
        [JsonProperty]
        public string CSVData { get; set; } = "";
    }
}
