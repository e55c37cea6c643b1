/*
 * Request and reply shapes for searching farm companies. A search string goes in, and a list of
 * companies comes back with a disabled flag, ID and name for each. Only JsonProperty members
 * serialize.
 */
using System;
using System.Collections.Generic;
using Newtonsoft.Json;

namespace CropRecordsPCL.Sync;

[JsonObject(MemberSerialization.OptIn)] 
public class ServerSync_FarmManagement_GetFarmCompanies_Request_V1
{
    [JsonProperty]
    public string SearchString { get; set; } = "";
}
        
[JsonObject(MemberSerialization.OptIn)] 
public class ServerSync_FarmManagement_GetFarmCompanies_Result_V1
{
    /// <summary>
    /// Starts empty, so a reply without Companies still yields an empty list.
    /// </summary>
    [JsonProperty] 
    public List<ServerSync_FarmManagement_GetFarmCompanies_Company_Result_V1> Companies { get; set; }  = new List<ServerSync_FarmManagement_GetFarmCompanies_Company_Result_V1>();
}
        
[JsonObject(MemberSerialization.OptIn)] 
public class ServerSync_FarmManagement_GetFarmCompanies_Company_Result_V1
{
    [JsonProperty] 
    public bool Disabled { get; set; }
    [JsonProperty] 
    public Guid CompanyID { get; set; } = Guid.Empty;
    [JsonProperty] 
    public string CompanyName { get; set; } = "";
}
