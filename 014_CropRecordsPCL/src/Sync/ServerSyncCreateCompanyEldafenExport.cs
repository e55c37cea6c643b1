/*
 * Request and result for creating an Eldafen export for one company; the result reports only
 * Success.
 */
using System;
using Newtonsoft.Json;

namespace CropRecordsPCL.Sync
{

  [JsonObject(MemberSerialization.OptIn)]
  public class ServerSync_CreateCompanyEldafenExportRequest_V1
  {
    [JsonProperty]
    public Guid CompanyID { get; set; } = Guid.Empty;
  }

  [JsonObject(MemberSerialization.OptIn)]
  public class ServerSync_CreateCompanyEldafenExportResult_V1
  {
    [JsonProperty]
    public bool Success { get; set; }
  }
}
