/*
 * Request and result for getting a CFV login URL for one company. The result echoes the CompanyID
 * and carries LoginURL or ErrorMessage, both empty strings by default; it has no Success flag.
 */
using System;
using Newtonsoft.Json;

namespace CropRecordsPCL.Sync
{
  [JsonObject(MemberSerialization.OptIn)]
  public class ServerSync_ClimateFieldView_GetLoginURL_Request_V1
  {
    [JsonProperty]
    public Guid CompanyID { get; set; } = Guid.Empty;
  }

  [JsonObject(MemberSerialization.OptIn)]
  public class ServerSync_ClimateFieldView_GetLoginURL_Result_V1
  {
    [JsonProperty]
    public Guid CompanyID { get; set; } = Guid.Empty;
    [JsonProperty]
    public string LoginURL { get; set; } = "";
    [JsonProperty]
    public string ErrorMessage { get; set; } = "";
  }
}
