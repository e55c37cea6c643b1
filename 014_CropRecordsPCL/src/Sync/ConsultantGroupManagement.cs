/*
 * Request and reply shapes for searching consultant groups: the request carries a search string,
 * and the reply lists companies, each with a disabled flag, ID and name. Opt-in serialization
 * means only members marked JsonProperty reach the JSON.
 */
using System;
using System.Collections.Generic;
using Newtonsoft.Json;

namespace CropRecordsPCL.Sync;

[JsonObject(MemberSerialization.OptIn)] 
public class ServerSync_ConsultantGroupManagement_GetConsultantGroups_Request_V1
{
    [JsonProperty] 
    public string SearchString { get; set; } = "";
}
        
[JsonObject(MemberSerialization.OptIn)] 
public class ServerSync_ConsultantGroupManagement_GetConsultantGroups_Result_V1
{
    [JsonProperty] 
    public List<ServerSync_ConsultantGroupManagement_GetConsultantGroups_Company_Result_V1> Companies { get; set; }  = new List<ServerSync_ConsultantGroupManagement_GetConsultantGroups_Company_Result_V1>();
}
        
[JsonObject(MemberSerialization.OptIn)] 
public class ServerSync_ConsultantGroupManagement_GetConsultantGroups_Company_Result_V1
{
    [JsonProperty] 
    public bool Disabled { get; set; }
    [JsonProperty] 
    public Guid CompanyID { get; set; } = Guid.Empty;
    [JsonProperty] 
    public string CompanyName { get; set; } = "";
}
