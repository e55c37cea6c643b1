/*
 * Flat user record for one farm. It merges account data (user id, email, enabled state), contact
 * details, and the farm-contact role flags, ownership, whole-farm permission and obsolete state.
 * It implements both the farm-contact and role interfaces, so it can be passed wherever either is
 * expected. The parameterless constructor leaves every string empty and Roles as an empty list.
 * The full constructor fills fields from explicit arguments plus one contact and one farm-contact
 * object.
 */
namespace CropRecordsPCL.Models.Farm.FarmContact;

public class FarmUserDto : IFarmContactProperties, CropRecordsPCL.Role.IRoleProperties
{
    public Guid UserID { get; set; }
    public string FirstName { get; set; } = "";
    public string LastName { get; set; } = "";
    public string Company { get; set; } = "";
    public Guid CompanyID { get; set; }
    public string Email { get; set; } = "";
    public string HomePhone { get; set; } = "";
    public string Cellphone { get; set; } = "";
    public string BusinessPhone { get; set; } = "";
    public bool IsEnabled { get; set; }
    public Guid ContactID { get; set; }
    public Guid FarmContactID { get; set; }
    public Guid FarmID { get; set; }
    public bool IsConsultant { get; set; }
    public bool IsFarmer { get; set; }
    public bool IsFertilizerOperator { get; set; }
    public bool IsFieldOperator { get; set; }
    public bool IsFieldScoutingOperator { get; set; }
    public bool IsHarvester { get; set; }
    public bool IsSeederOperator { get; set; }
    public bool IsSoilTestOperator { get; set; }
    public bool IsSprayOperator { get; set; }
    public bool IsVariableRateOperator { get; set; }
    public bool IsOwner { get; set; }
    public bool Obsolete { get; set; }
    public bool WholeFarmPermission { get; set; }
    /// <summary>
    /// The full constructor does not set Roles, so it stays an empty list until a caller fills it.
    /// </summary>
    public List<FarmContactRoleDto> Roles { get; set; } = new();
    public FarmUserDto()
    {
        
    }

    /// <summary>
    /// Reads members of both contact and farmContact directly, so passing null for either throws.
    /// String values copied from them replace the empty defaults, even when the copied value is
    /// null.
    /// </summary>
    public FarmUserDto(Guid userID, string email, string companyName, bool isEnabled, IFarmContactProperties farmContact, IContactProperties contact)
    {
        // UserID, Email, the Company name and IsEnabled come from the arguments, not from contact.
        // CompanyID, however, is taken from contact.
        UserID = userID;
        Email = email;
        Company = companyName;
        IsEnabled = isEnabled;
        // Contact Properties
        CompanyID = contact.CompanyID;
        FirstName = contact.FirstName;
        LastName = contact.LastName;
        HomePhone = contact.HomePhone;
        // The contact's Cellular value becomes Cellphone.
        Cellphone = contact.Cellular;
        BusinessPhone = contact.BusinessPhone;
        // FarmContact Properties.
        ContactID = farmContact.ContactID;
        // The ContactID set above and everything from here on come from farmContact: the role
        // flags, IsOwner, WholeFarmPermission, Obsolete and FarmID.
        FarmContactID = farmContact.FarmContactID;
        IsConsultant = farmContact.IsConsultant;
        IsFarmer = farmContact.IsFarmer;
        IsFertilizerOperator = farmContact.IsFertilizerOperator;
        IsFieldOperator = farmContact.IsFieldOperator;
        IsFieldScoutingOperator = farmContact.IsFieldScoutingOperator;
        IsHarvester = farmContact.IsHarvester;
        IsSeederOperator = farmContact.IsSeederOperator;
        IsSoilTestOperator = farmContact.IsSoilTestOperator;
        IsSprayOperator = farmContact.IsSprayOperator;
        IsVariableRateOperator = farmContact.IsVariableRateOperator;
        IsOwner = farmContact.IsOwner;
        WholeFarmPermission = farmContact.WholeFarmPermission;
        Obsolete = farmContact.Obsolete;
        FarmID = farmContact.FarmID;
    }
}
