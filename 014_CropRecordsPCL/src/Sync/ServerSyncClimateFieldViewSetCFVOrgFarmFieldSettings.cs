/*
 * Carries the IDs that set which FieldID a CFV field is paired with, through NewFieldID, within a
 * given CompanyID and FarmID; the field is located by its CFV org, farm and field IDs. The result
 * returns the resulting FieldID and FieldName, the same members a CropRecords field has in the
 * configuration tree.
 */
using System;
using Newtonsoft.Json;

namespace CropRecordsPCL.Sync
{
  [JsonObject(MemberSerialization.OptIn)]
  public class ServerSync_ClimateFieldView_SetCFVOrgFarmFieldSettings_Request_V1
  {
    [JsonProperty]
    public Guid CompanyID { get; set; } = Guid.Empty;
    [JsonProperty]
    public Guid FarmID { get; set; } = Guid.Empty;
    [JsonProperty]
    public string CFVOrgID { get; set; } = "";
    [JsonProperty]
    public string CFVFarmID { get; set; } = "";
    [JsonProperty]
    public string CFVFieldID { get; set; } = "";
    [JsonProperty]
    public Guid NewFieldID { get; set; } = Guid.Empty;
  }

  [JsonObject(MemberSerialization.OptIn)]
  public class ServerSync_ClimateFieldView_SetCFVOrgFarmFieldSettings_Result_V1
  {
    [JsonProperty]
    public bool Success { get; set; }
    [JsonProperty]
    public Guid FieldID { get; set; } = Guid.Empty;
    [JsonProperty]
    public string FieldName { get; set; } = "";
    [JsonProperty]
    public string ErrorMessage { get; set; } = "";
  }
}
