/*
 * Empty request body with no members, so it serializes as an empty JSON object.
 */
using Newtonsoft.Json;


namespace CropRecordsPCL.Sync
{
    [JsonObject(MemberSerialization.OptIn)]
    public class ServerSync_JohnDeere_GetStatistics_Request_V1
    {

    }
}
