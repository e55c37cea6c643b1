/*
 * Request and result for setting, through NewFarmID, which FarmID a CFV farm is paired with; the
 * farm is located by CFVOrgID and CFVFarmID. The result returns the updated farm in the type the
 * configuration tree uses. Farm starts as an empty instance, so it is not null when unset.
 */
using System;
using Newtonsoft.Json;

namespace CropRecordsPCL.Sync
{
  [JsonObject(MemberSerialization.OptIn)]
  public class ServerSync_ClimateFieldView_SetCFVOrgFarmSettings_Request_V1
  {
    [JsonProperty]
    public Guid CompanyID { get; set; } = Guid.Empty;
    [JsonProperty]
    public string CFVOrgID { get; set; } = "";
    [JsonProperty]
    public string CFVFarmID { get; set; } = "";
    [JsonProperty]
    public Guid NewFarmID { get; set; } = Guid.Empty;
  }

  [JsonObject(MemberSerialization.OptIn)]
  public class ServerSync_ClimateFieldView_SetCFVOrgFarmSettings_Result_V1
  {
    [JsonProperty]
    public bool Success { get; set; }
    [JsonProperty]
    public string ErrorMessage { get; set; } = "";
    [JsonProperty]
    public ServerSync_ClimateFieldView_GetConfiguration_Farm_Result_V1 Farm { get; set; } = new ServerSync_ClimateFieldView_GetConfiguration_Farm_Result_V1();
  }
}
