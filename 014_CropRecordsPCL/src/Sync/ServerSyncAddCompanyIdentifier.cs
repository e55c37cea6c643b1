/*
 * Request and result for adding a company identifier code; the code defaults to an empty string
 * and the result reports only Success.
 */
using Newtonsoft.Json;

namespace CropRecordsPCL.Sync
{

  [JsonObject(MemberSerialization.OptIn)]
  public class ServerSync_AddCompanyIdentifierRequest_V1
  {
    [JsonProperty]
    public string IdentifierCode { get; set; } = "";
  }

  [JsonObject(MemberSerialization.OptIn)]
  public class ServerSync_AddCompanyIdentifierResult_V1
  {
    [JsonProperty]
    public bool Success { get; set; }
  }
}
