/*
 * Request and result for checking the CFV link status of one company.
 */
using System;
using Newtonsoft.Json;

namespace CropRecordsPCL.Sync
{
  [JsonObject(MemberSerialization.OptIn)]
  public class ServerSync_ClimateFieldView_GetStatus_Request_V1
  {
    [JsonProperty]
    public Guid CompanyID { get; set; } = Guid.Empty;
  }

  [JsonObject(MemberSerialization.OptIn)]
  public class ServerSync_ClimateFieldView_GetStatus_Result_V1
  {
    [JsonProperty]
    public bool Success { get; set; }
    [JsonProperty]
    public Guid CompanyID { get; set; } = Guid.Empty;
    /// <summary>
    /// ValidToken starts true, so a result whose JSON omits this key deserializes as valid.
    /// TokenExpiry is kept as a plain string and is not parsed into a date.
    /// </summary>
    [JsonProperty]
    public bool ValidToken { get; set; } = true;
    [JsonProperty]
    public string TokenExpiry { get; set; } = "";
    [JsonProperty]
    public string ErrorMessage { get; set; } = "";
  }
}
