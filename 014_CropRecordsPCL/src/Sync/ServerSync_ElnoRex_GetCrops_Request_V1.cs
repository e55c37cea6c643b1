/*
 * Empty request for the crop list that serializes as an empty object.
 */
using Newtonsoft.Json;

namespace CropRecordsPCL.Sync;

[JsonObject(MemberSerialization.OptOut)]
public class ServerSync_ElnoRex_GetCrops_Request_V1
{
}
