/*
 * Defines the JSON request and result for adding a permission that links a company to a farm.
 * Under MemberSerialization.OptIn, only members marked [JsonProperty] are written or read, and
 * each JSON key is the member name, so renaming a property changes the wire format. The thirteen
 * flags are sent as false and both IDs as Guid.Empty unless the caller sets them.
 */
using System;
using Newtonsoft.Json;

namespace CropRecordsPCL.Sync
{

  [JsonObject(MemberSerialization.OptIn)]
  public class ServerSync_AddCompanyFarmPermissionRequest_V1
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

  [JsonObject(MemberSerialization.OptIn)]
  public class ServerSync_AddCompanyFarmPermissionResult_V1
  {
    [JsonProperty]
    public bool Success { get; set; }
  }
}
