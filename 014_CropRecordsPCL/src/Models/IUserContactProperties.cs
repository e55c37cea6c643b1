namespace CropRecordsPCL.Models;

/// <summary>
/// The link between a user and a contact.
/// </summary>
public interface IUserContactProperties
{
    Guid UserID { get; set; }
    Guid ContactID { get; set; }
    DateTime DateAdded { get; set; }
    bool Disabled { get; set; }
}
