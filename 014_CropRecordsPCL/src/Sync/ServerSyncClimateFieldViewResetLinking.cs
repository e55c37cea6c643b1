/*
 * Request and result for resetting the CFV linking of one company; the result returns the
 * CompanyID and an ErrorMessage but has no Success flag.
 */
using System;
using Newtonsoft.Json;

namespace CropRecordsPCL.Sync
{
  [JsonObject(MemberSerialization.OptIn)]
  public class ServerSync_ClimateFieldView_ResetLinking_Request_V1
  {
    [JsonProperty]
    public Guid CompanyID { get; set; } = Guid.Empty;
  }

  [JsonObject(MemberSerialization.OptIn)]
  public class ServerSync_ClimateFieldView_ResetLinking_Result_V1
  {
    [JsonProperty]
    public Guid CompanyID { get; set; } = Guid.Empty;
    [JsonProperty]
    public string ErrorMessage { get; set; } = "";
  }
}
