/*
 * Describes the result tree returned when reading the CFV linking configuration for a company. The
 * top result holds Organizations and a list of CropRecords companies. Each organization pairs a
 * CFVOrgID with a CompanyID and holds its Farms and CRFarms. Each farm pairs a CFVFarmID with a
 * FarmID and holds its Fields and CRFields. IDs on the CFV side are strings, while IDs on the
 * CropRecords side are Guids. Each CR list entry carries only an ID and a name.
 */
using System;
using System.Collections.Generic;
using Newtonsoft.Json;

namespace CropRecordsPCL.Sync
{

  [JsonObject(MemberSerialization.OptIn)]
  public class ServerSync_ClimateFieldView_GetConfiguration_Result_V1
  {
    [JsonProperty]
    public bool Success { get; set; }
    [JsonProperty]
    public Guid CompanyID { get; set; } = Guid.Empty;
    [JsonProperty]
    public string ErrorMessage { get; set; } = "";
    [JsonProperty]
    public List<ServerSync_ClimateFieldView_GetConfiguration_Organization_Result_V1> Organizations { get; set; } = new List<ServerSync_ClimateFieldView_GetConfiguration_Organization_Result_V1>();
    /// <summary>
    /// CropRecordsCompanies is a public field rather than a property, but it is still serialized
    /// under OptIn because it carries [JsonProperty]. Because it starts as an empty list, a reply
    /// without this key deserializes to an empty list, not null.
    /// </summary>
    [JsonProperty]
    public List<ServerSync_ClimateFieldView_GetConfiguration_CropRecordsCompany_Result_V1> CropRecordsCompanies = new List<ServerSync_ClimateFieldView_GetConfiguration_CropRecordsCompany_Result_V1>();
  }

  [JsonObject(MemberSerialization.OptIn)]
  public class ServerSync_ClimateFieldView_GetConfiguration_Organization_Result_V1
  {
    [JsonProperty]
    public bool CFVMember { get; set; }
    [JsonProperty]
    public bool Active { get; set; }
    [JsonProperty]
    public string CFVOrgID { get; set; } = "";
    [JsonProperty]
    public string CFVOrgName { get; set; } = "";
    [JsonProperty]
    public string CFVOrgType { get; set; } = "";
    [JsonProperty]
    public Guid CompanyID { get; set; } = Guid.Empty;
    [JsonProperty]
    public string CompanyName { get; set; } = "";
    [JsonProperty]
    public List<ServerSync_ClimateFieldView_GetConfiguration_Farm_Result_V1> Farms = new List<ServerSync_ClimateFieldView_GetConfiguration_Farm_Result_V1>();
    [JsonProperty]
    public List<ServerSync_ClimateFieldView_GetConfiguration_CropRecordsFarm_Result_V1> CRFarms = new List<ServerSync_ClimateFieldView_GetConfiguration_CropRecordsFarm_Result_V1>();
  }

  [JsonObject(MemberSerialization.OptIn)]
  public class ServerSync_ClimateFieldView_GetConfiguration_Farm_Result_V1
  {
    [JsonProperty]
    public bool Active { get; set; }
    [JsonProperty]
    public string CFVOrgID { get; set; } = "";
    [JsonProperty]
    public string CFVFarmID { get; set; } = "";
    [JsonProperty]
    public string CFVFarmName { get; set; } = "";
    [JsonProperty]
    public Guid FarmID { get; set; } = Guid.Empty;
    [JsonProperty]
    public string FarmName { get; set; } = "";
    [JsonProperty]
    public List<ServerSync_ClimateFieldView_GetConfiguration_Field_Result_V1> Fields = new List<ServerSync_ClimateFieldView_GetConfiguration_Field_Result_V1>();
    [JsonProperty]
    public List<ServerSync_ClimateFieldView_GetConfiguration_CropRecordsField_Result_V1> CRFields = new List<ServerSync_ClimateFieldView_GetConfiguration_CropRecordsField_Result_V1>();
  }

  [JsonObject(MemberSerialization.OptIn)]
  public class ServerSync_ClimateFieldView_GetConfiguration_Field_Result_V1
  {
    /// <summary>
    /// Each field record repeats CFVOrgID and CFVFarmID from its parents, so a single field can be
    /// matched to its organization and farm without walking the tree.
    /// </summary>
    [JsonProperty]
    public bool Active { get; set; }
    [JsonProperty]
    public string CFVOrgID { get; set; } = "";
    [JsonProperty]
    public string CFVFarmID { get; set; } = "";
    [JsonProperty]
    public string CFVFieldID { get; set; } = "";
    [JsonProperty]
    public string CFVFieldName { get; set; } = "";
    [JsonProperty]
    public Guid FieldID { get; set; } = Guid.Empty;
    [JsonProperty]
    public string FieldName { get; set; } = "";
  }

  [JsonObject(MemberSerialization.OptIn)]
  public class ServerSync_ClimateFieldView_GetConfiguration_CropRecordsField_Result_V1
  {
    [JsonProperty]
    public Guid FieldID { get; set; } = Guid.Empty;
    [JsonProperty]
    public string FieldName { get; set; } = "";
  }

  /// <summary>
  /// This class and the CropRecordsFarm class below lack the OptIn attribute, so Newtonsoft
  /// serializes every public member by default; a public member added here would go on the wire
  /// even without [JsonProperty].
  /// </summary>
  public class ServerSync_ClimateFieldView_GetConfiguration_CropRecordsCompany_Result_V1
  {
    [JsonProperty]
    public Guid CompanyID { get; set; } = Guid.Empty;
    [JsonProperty]
    public string CompanyName { get; set; } = "";
  }

  public class ServerSync_ClimateFieldView_GetConfiguration_CropRecordsFarm_Result_V1
  {
    [JsonProperty]
    public Guid FarmID { get; set; } = Guid.Empty;
    [JsonProperty]
    public string FarmName { get; set; } = "";
  }
}
