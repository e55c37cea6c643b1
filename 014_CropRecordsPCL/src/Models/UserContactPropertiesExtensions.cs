/*
 * Defines a user-to-contact link DTO and a conversion that copies all four fields from any
 * IUserContactProperties. The conversion runs only from the interface to the DTO.
 */
namespace CropRecordsPCL.Models;

public class UserContactDto : IUserContactProperties
{
    public Guid UserID { get; set; }
    public Guid ContactID { get; set; }
    public DateTime DateAdded { get; set; }
    public bool Disabled { get; set; }
}

public static class UserContactPropertiesExtensions
{
    public static UserContactDto ToDto(this IUserContactProperties that)
    {
        return new UserContactDto
        {
            ContactID = that.ContactID,
            DateAdded = that.DateAdded,
            Disabled = that.Disabled,
            UserID = that.UserID,
        };
    }
}
