/*
 * Request and result for setting, through NewCompanyID, which CompanyID a CFV organization is
 * paired with. The result returns the company's ID and name plus its Farms and CRFarms, the same
 * members an organization node holds in the configuration tree, so a caller can refresh that node
 * from it.
 */
using System;
using System.Collections.Generic;
using Newtonsoft.Json;

namespace CropRecordsPCL.Sync
{
  [JsonObject(MemberSerialization.OptIn)]
  public class ServerSync_ClimateFieldView_SetCFVOrgSettings_Request_V1
  {
    [JsonProperty]
    public Guid CompanyID { get; set; } = Guid.Empty;
    [JsonProperty]
    public string CFVOrgID { get; set; } = "";
    [JsonProperty]
    public Guid NewCompanyID { get; set; } = Guid.Empty;
  }

  [JsonObject(MemberSerialization.OptIn)]
  public class ServerSync_ClimateFieldView_SetCFVOrgSettings_Result_V1
  {
    [JsonProperty]
    public bool Success { get; set; }
    [JsonProperty]
    public Guid CompanyID { get; set; } = Guid.Empty;
    [JsonProperty]
    public string CompanyName { get; set; } = "";
    [JsonProperty]
    public string ErrorMessage { get; set; } = "";
    /// <summary>
    /// Both lists are public fields that start empty; they are serialized because they carry
    /// [JsonProperty].
    /// </summary>
    [JsonProperty]
    public List<ServerSync_ClimateFieldView_GetConfiguration_Farm_Result_V1> Farms = new List<ServerSync_ClimateFieldView_GetConfiguration_Farm_Result_V1>();
    [JsonProperty]
    public List<ServerSync_ClimateFieldView_GetConfiguration_CropRecordsFarm_Result_V1> CRFarms = new List<ServerSync_ClimateFieldView_GetConfiguration_CropRecordsFarm_Result_V1>();
  }
}
