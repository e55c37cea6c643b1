/*
 * Groups a user pending deletion with a status string and the contacts tied to that user. Each
 * contact is flattened into a userDeletionContact holding phones, emails, location, company and a
 * full name.
 */
namespace CropRecordsPCL.Models;

public class UserDeletionApproval_DataObj
{
    public Guid UserID { get; set; } = Guid.Empty;
    public string UserName { get; set; } = string.Empty;
    public string DeletionStatus { get; set; } = string.Empty;
    public List<userDeletionContact> Contacts { get; set; } = new();

    public UserDeletionApproval_DataObj(Guid userId, string userName, string delStatus, List<userDeletionContact> contacts)
    {
        UserID = userId;
        UserName = userName;
        DeletionStatus = delStatus;
        // The list passed in is stored as is, replacing the empty default, so later changes the
        // caller makes to that list show up here.
        Contacts = contacts;
    }
}

public class userDeletionContact
{
    private userDeletionContact()
    {
        
    }
    
    /// <summary>
    /// A shared instance made by the private constructor, so all of its string properties are null.
    /// </summary>
    public static userDeletionContact Instance { get;  } = new userDeletionContact();
    
    public userDeletionContact(string businessPhone, string cellular, string city, Guid companyId, Guid contactId, string email, string email2, string fullName, string homePhone, string province, string companyName)
    {
        BusinessPhone = businessPhone;
        Cellular = cellular;
        City = city;
        CompanyID = companyId;
        ContactID = contactId;
        Email = email;
        Email2 = email2;
        FullName = fullName;
        HomePhone = homePhone;
        Province = province;
        CompanyName = companyName;
    }

    public string BusinessPhone { get; set; }
    public string Cellular { get; set; }
    public string City { get; set; }
    public Guid CompanyID { get; set; }
    public Guid ContactID { get; set; }
    public string Email { get; set; }
    public string Email2 { get; set; }
    /// <summary>
    /// FullName is get-only and is set only by the public constructor, so it cannot change after
    /// creation.
    /// </summary>
    public string FullName { get; }
    public string HomePhone { get; set; }
    public string Province { get; set; }
    public string CompanyName { get; set; }
}
