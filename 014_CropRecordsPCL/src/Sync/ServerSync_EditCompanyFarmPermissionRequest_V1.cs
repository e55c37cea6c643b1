/*
 * Request for editing a company's farm permission. It carries the same fifteen members as the
 * add-permission request: thirteen role and scope flags, each sent as false unless set, plus
 * FarmID and CompanyID. OptIn serialization uses member names as keys, so renaming a member here
 * changes what the receiver sees.
 */
using System;
using Newtonsoft.Json;

namespace CropRecordsPCL.Sync
{

  [JsonObject(MemberSerialization.OptIn)]
  public class ServerSync_EditCompanyFarmPermissionRequest_V1
  {
    [JsonProperty]
    public bool IsConsultant { get; set; }
    [JsonProperty]
    public bool IsFarmer { get; set; }
    [JsonProperty]
    public bool IsSprayOperator { get; set; }
    [JsonProperty]
    public bool IsHarvester { get; set; }
    [JsonProperty]
    public bool IsVariableRateOperator { get; set; }
    [JsonProperty]
    public bool WholeFarmPermission { get; set; }
    [JsonProperty]
    public bool Active { get; set; }
    [JsonProperty]
    public bool IsSeederOperator { get; set; }
    [JsonProperty]
    public bool IsSoilTestOperator { get; set; }
    [JsonProperty]
    public bool IsFieldOperator { get; set; }
    [JsonProperty]
    public bool IsFertilizerOperator { get; set; }
    [JsonProperty]
    public bool IsFieldScoutingOperator { get; set; }
    [JsonProperty]
    public bool IsOwner { get; set; }
    [JsonProperty]
    public Guid FarmID { get; set; } = Guid.Empty;
    [JsonProperty]
    public Guid CompanyID { get; set; } = Guid.Empty;
  }
}
