/*
 * Request and reply shapes for the consultant groups of a farm, using opt-in JSON. The reply
 * carries the farm's ID and name and two lists of groups. Each group can be ordered by name, so a
 * list of groups can be sorted directly.
 */
using Newtonsoft.Json;
using System;
using System.Collections.Generic;

namespace CropRecordsPCL.Sync;

[JsonObject(MemberSerialization.OptIn)] 
public class ServerSync_FarmManagement_GetConsultantGroups_Request_V1
{
    [JsonProperty] 
    public Guid FarmID { get; set; } = Guid.Empty;
}
    
[JsonObject(MemberSerialization.OptIn)] 
public class ServerSync_FarmManagement_GetConsultantGroups_Result_V1
{
    [JsonProperty] 
    public Guid FarmID { get; set; } = Guid.Empty;
    [JsonProperty] 
    public string FarmName { get; set; } = "";
    [JsonProperty] 
    public List<ServerSync_FarmManagement_GetConsultantGroups_ConsultantGroup_V1> ConsultantGroups { get; set; } = new List<ServerSync_FarmManagement_GetConsultantGroups_ConsultantGroup_V1>();
    /// <summary>
    /// This second list uses the same element type as ConsultantGroups; both lists start empty.
    /// </summary>
    [JsonProperty] 
    public List<ServerSync_FarmManagement_GetConsultantGroups_ConsultantGroup_V1> OtherConsultantGroups { get; set; } = new List<ServerSync_FarmManagement_GetConsultantGroups_ConsultantGroup_V1>();
}
    
[JsonObject(MemberSerialization.OptIn)] 
public class ServerSync_FarmManagement_GetConsultantGroups_ConsultantGroup_V1 : IComparable<ServerSync_FarmManagement_GetConsultantGroups_ConsultantGroup_V1>
{
    [JsonProperty] 
    public Guid CompanyID { get; set; } = Guid.Empty;
    [JsonProperty] 
    public string ConsultantGroupName { get; set; } = "";

    /// <summary>
    /// This compares by name only, using string.CompareTo, which is culture-sensitive rather than
    /// ordinal. For example, "apple" sorts before "Banana", whereas an ordinal comparison would put
    /// "B" (66) before "a" (97). Two groups with the same name but different CompanyIDs compare as
    /// 0, and List.Sort may then leave them in either order. A null other or a null name throws.
    /// </summary>
    public int CompareTo(ServerSync_FarmManagement_GetConsultantGroups_ConsultantGroup_V1 other)
    {
        return ConsultantGroupName.CompareTo(other.ConsultantGroupName);
    }
}
