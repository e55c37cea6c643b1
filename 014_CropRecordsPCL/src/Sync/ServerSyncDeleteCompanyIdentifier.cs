/*
 * Request and result for deleting a company identifier by its code string; the result reports only
 * Success.
 */
using Newtonsoft.Json;

namespace CropRecordsPCL.Sync
{

  [JsonObject(MemberSerialization.OptIn)]
  public class ServerSync_DeleteCompanyIdentifierRequest_V1
  {
    [JsonProperty]
    public string IdentifierCode { get; set; } = "";
  }

  [JsonObject(MemberSerialization.OptIn)]
  public class ServerSync_DeleteCompanyIdentifierResult_V1
  {
    [JsonProperty]
    public bool Success { get; set; }
  }
}
