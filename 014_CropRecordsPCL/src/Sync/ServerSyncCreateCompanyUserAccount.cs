/*
 * Request and result for creating a user account under a company. The request carries login,
 * contact and address details. All of these strings default to empty except TimeZone, which
 * defaults to "Saskatchewan", and AutoEmail and ShowInDirectory default to false. The result
 * reports Success plus separate flags for UserAlreadyExists, InvalidUserName, NotAuthorized and
 * MissingData. It also echoes UserName and adds an ErrorMessage.
 */
using System;
using Newtonsoft.Json;

namespace CropRecordsPCL.Sync
{

  [JsonObject(MemberSerialization.OptIn)]
  public class ServerSync_CreateCompanyUserAccountRequest_V1
  {
    [JsonProperty]
    public Guid CompanyID { get; set; } = Guid.Empty;
    [JsonProperty]
    public string UserName { get; set; } = "";
    /// <summary>
    /// Password and PasswordHash are separate keys, and both are serialized whenever the object is,
    /// each as an empty string if unset.
    /// </summary>
    [JsonProperty]
    public string Password { get; set; } = "";
    [JsonProperty]
    public string PasswordHash { get; set; } = "";
    [JsonProperty]
    public bool AutoEmail { get; set; }
    [JsonProperty]
    public bool ShowInDirectory { get; set; }
    [JsonProperty]
    public string UserType { get; set; } = "";
    [JsonProperty]
    public string FirstName { get; set; } = "";
    [JsonProperty]
    public string LastName { get; set; } = "";
    [JsonProperty]
    public string AddressLine1 { get; set; } = "";
    [JsonProperty]
    public string AddressLine2 { get; set; } = "";
    [JsonProperty]
    public string City { get; set; } = "";
    [JsonProperty]
    public string Province { get; set; } = "";
    [JsonProperty]
    public string PostalCode { get; set; } = "";
    [JsonProperty]
    public string Email1 { get; set; } = "";
    [JsonProperty]
    public string Email2 { get; set; } = "";
    [JsonProperty]
    public string HomePhone { get; set; } = "";
    [JsonProperty]
    public string BusinessPhone { get; set; } = "";
    [JsonProperty]
    public string Cellular { get; set; } = "";
    [JsonProperty]
    public string Fax { get; set; } = "";
    /// <summary>
    /// TimeZone is a free-form string, and the default is sent whenever the caller does not set it.
    /// </summary>
    [JsonProperty]
    public string TimeZone { get; set; } = "Saskatchewan";
  }

  [JsonObject(MemberSerialization.OptIn)]
  public class ServerSync_CreateCompanyUserAccountResult_V1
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
    public string UserName { get; set; } = "";
    [JsonProperty]
    public string ErrorMessage { get; set; } = "";
  }
}
