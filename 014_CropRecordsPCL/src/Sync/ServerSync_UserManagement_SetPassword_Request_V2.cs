/*
 * A request that names a user and a password hash, and a result with one success flag; neither
 * type has Json.NET attributes.
 */
using Newtonsoft.Json;

namespace CropRecordsPCL.Sync
{
    public class ServerSync_UserManagement_SetPassword_Request_V1
    {
        public string UserName { get; set; } = "";

        public string PasswordHash { get; set; } = "";
    }


    public class ServerSync_UserManagement_SetPassword_Result_V1
    {
        public bool Success { get; set; }
    }
}
