/*
 * A shorter form of the company user account request that identifies the user by Email and carries
 * only the user type, first and last name, and TimeZone, which again defaults to "Saskatchewan".
 * Its result has the same status flags as the longer form but echoes Email in place of UserName.
 */
using System;
using Newtonsoft.Json;

namespace CropRecordsPCL.Sync
{

  [JsonObject(MemberSerialization.OptIn)]
  public class ServerSync_CreateCompanyUserAccountRequest2_V1
  {
    [JsonProperty]
    public Guid CompanyID { get; set; } = Guid.Empty;
    [JsonProperty]
    public string Email { get; set; } = "";
    [JsonProperty]
    public string UserType { get; set; } = "";
    [JsonProperty]
    public string FirstName { get; set; } = "";
    [JsonProperty]
    public string LastName { get; set; } = "";
    [JsonProperty]
    public string TimeZone { get; set; } = "Saskatchewan";
  }

  [JsonObject(MemberSerialization.OptIn)]
  public class ServerSync_CreateCompanyUserAccountResult2_V1
  {
    [JsonProperty]
    public bool Success { get; set; }
    [JsonProperty]
    public bool UserAlreadyExists { get; set; }
    [JsonProperty]
    public bool InvalidUserName { get; set; }
    [JsonProperty]
    public bool NotAuthorized { get; set; }
    [JsonProperty]
    public bool MissingData { get; set; }
    [JsonProperty]
    public string Email { get; set; } = "";
    [JsonProperty]
    public string ErrorMessage { get; set; } = "";
  }
}
