/*
 * Request and result for deleting a company affiliate identified by CompanyID; the result reports
 * only Success.
 */
using System;
using Newtonsoft.Json;

namespace CropRecordsPCL.Sync
{

  [JsonObject(MemberSerialization.OptIn)]
  public class ServerSync_DeleteCompanyAffiliateRequest_V1
  {
    [JsonProperty]
    public Guid CompanyID { get; set; } = Guid.Empty;
  }

  [JsonObject(MemberSerialization.OptIn)]
  public class ServerSync_DeleteCompanyAffiliateResult_V1
  {
    [JsonProperty]
    public bool Success { get; set; }
  }
}
