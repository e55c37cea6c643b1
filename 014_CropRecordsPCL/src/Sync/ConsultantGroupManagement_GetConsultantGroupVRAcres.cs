/*
 * Request and reply shapes for a per-farm acreage report on one company. The request names the
 * company and a date range, and the reply returns status flags, an error message, address entries
 * and one acreage row per farm. Only members marked JsonProperty are serialized.
 */
using System;
using System.Collections.Generic;
using Newtonsoft.Json;

namespace CropRecordsPCL.Sync;

[JsonObject(MemberSerialization.OptIn)] 
public class ServerSync_ConsultantGroupManagement_GetConsultantGroupVRAcres_Request_V1
{
    [JsonProperty]
    public Guid CompanyID { get; set; } = Guid.Empty;
    /// <summary>
    /// The two dates travel as six separate integer parts rather than as DateTime values; any part
    /// left unset goes out as 0, which is no valid month or day.
    /// </summary>
    [JsonProperty] 
    public int Year1 { get; set; }
    [JsonProperty] 
    public int Month1 { get; set; }
    [JsonProperty] 
    public int Day1 { get; set; }
    [JsonProperty] 
    public int Year2 { get; set; }
    [JsonProperty] 
    public int Month2 { get; set; }
    [JsonProperty] 
    public int Day2 { get; set; }
}
    
[JsonObject(MemberSerialization.OptIn)] 
public class ServerSync_ConsultantGroupManagement_GetConsultantGroupVRAcres_Result_V1
{
    /// <summary>
    /// Success and Errors are independent booleans that both default to false, so read each one
    /// rather than inferring one from the other.
    /// </summary>
    [JsonProperty] 
    public bool Success { get; set; }
    [JsonProperty] 
    public bool Errors { get; set; }
    /// <summary>
    /// Both lists start empty, so a reply that omits the key still deserializes to an empty list;
    /// an explicit JSON null would replace it with null.
    /// </summary>
    [JsonProperty]
    public List<ServerSync_ConsultantGroupManagement_GetConsultantGroup_CompanyAddress_V1> Addresses { get; set; } = new List<ServerSync_ConsultantGroupManagement_GetConsultantGroup_CompanyAddress_V1>();
    [JsonProperty] 
    public List<ServerSync_ConsultantGroupManagement_GetConsultantGroupVRAcres_Farm_Result_V1> Farms { get; set; } = new List<ServerSync_ConsultantGroupManagement_GetConsultantGroupVRAcres_Farm_Result_V1>();
    [JsonProperty] 
    public string ErrorMessage { get; set; } = "";
}
    
[JsonObject(MemberSerialization.OptIn)] 
public class ServerSync_ConsultantGroupManagement_GetConsultantGroupVRAcres_Farm_Result_V1
{
    [JsonProperty] 
    public string FarmName { get; set; } = "";
    /// <summary>
    /// Each acreage figure is a double that defaults to 0, so a missing value reads the same as
    /// zero acres.
    /// </summary>
    [JsonProperty] 
    public double TotalVRAcres { get; set; }
    [JsonProperty] 
    public double NewVRAcres { get; set; }
    [JsonProperty] 
    public double SamplingAcres { get; set; }
    [JsonProperty] 
    public double NewSamplingAcres { get; set; }
    [JsonProperty] 
    public double SamplingAcresWithNoPrescription { get; set; }
    [JsonProperty] 
    public double NewSamplingAcresWithNoPrescription { get; set; }
}
