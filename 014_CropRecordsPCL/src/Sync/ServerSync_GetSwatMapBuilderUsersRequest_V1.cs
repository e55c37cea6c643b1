/*
 * An empty opt-in JSON request type, so the request carries no parameters.
 */
using Newtonsoft.Json;

namespace CropRecordsPCL.Sync
{
    [JsonObject(MemberSerialization.OptIn)]
    public class ServerSync_GetSwatMapBuilderUsersRequest_V1
    {


    }
}
