/*
 * Request and reply shapes for loading one farm company by ID, using opt-in JSON. The reply nests
 * a list of farms, and each farm nests its own list of consultant groups, so the company, its
 * farms and their groups come back in one tree.
 */
using System;
using System.Collections.Generic;
using Newtonsoft.Json;

namespace CropRecordsPCL.Sync;

[JsonObject(MemberSerialization.OptIn)] 
public class ServerSync_FarmManagement_GetFarmCompany_Request_V1
{
    [JsonProperty]
    public Guid CompanyID { get; set; } = Guid.Empty;
}
    
[JsonObject(MemberSerialization.OptIn)] 
public class ServerSync_FarmManagement_GetFarmCompany_Result_V1
{
    [JsonProperty] 
    public bool Disabled { get; set; }
    [JsonProperty] 
    public Guid CompanyID { get; set; } = Guid.Empty;
    [JsonProperty] 
    public string CompanyName { get; set; } = "";
    /// <summary>
    /// Explicitly 0 by default, as in the edit request, so a missing value reads as 0.
    /// </summary>
    [JsonProperty] 
    public long VRExpiry { get; set; } = 0;
    [JsonProperty] 
    public List<ServerSync_FarmManagement_GetFarmCompany_Farm_V1> FarmList { get; set; } = new List<ServerSync_FarmManagement_GetFarmCompany_Farm_V1>();
}
    
[JsonObject(MemberSerialization.OptIn)] 
public class ServerSync_FarmManagement_GetFarmCompany_Farm_V1
{
    [JsonProperty] 
    public Guid FarmID { get; set; } = Guid.Empty;
    [JsonProperty] 
    public string FarmName { get; set; } = "";
    [JsonProperty] 
    public string Location { get; set; } = "";
    /// <summary>
    /// Each farm's list starts empty, so a farm with no groups still has a list that can be
    /// iterated.
    /// </summary>
    [JsonProperty] 
    public List<ServerSync_FarmManagement_GetFarmCompany_Farm_ConsultantGroup_V1> ConsultantGroups { get; set; } = new List<ServerSync_FarmManagement_GetFarmCompany_Farm_ConsultantGroup_V1>();
}
