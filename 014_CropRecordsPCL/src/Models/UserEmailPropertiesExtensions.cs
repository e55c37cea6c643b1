/*
 * Copies user email fields between the interface and a plain DTO.
 */
namespace CropRecordsPCL.Models;

public class UserEmailDto : IUserEmailProperties
{
    public Guid UserID { get; set; }
    public string Email { get; set; }
    public bool Verified { get; set; }
    public bool Denied { get; set; }
    public bool Disabled { get; set; }
    /// <summary>
    /// ExistsInDatabase is carried like any other field in both directions.
    /// </summary>
    public bool ExistsInDatabase { get; set; }
}

public static class UserEmailPropertiesExtensions
{
    public static UserEmailDto ToDto(this IUserEmailProperties that)
    {
        return new UserEmailDto
        {
            UserID = that.UserID,
            Email = that.Email,
            Verified = that.Verified,
            Denied = that.Denied,
            Disabled = that.Disabled,
            ExistsInDatabase = that.ExistsInDatabase,
        };
    }

    /// <summary>
    /// Overwrites the target from dto and returns that same target, so calls can be chained. UserID
    /// is replaced only when includeId is true.
    /// </summary>
    public static IUserEmailProperties FromDto(this IUserEmailProperties that, IUserEmailProperties dto, bool includeId = false)
    {
        that.Email = dto.Email;
        that.Verified = dto.Verified;
        that.Denied = dto.Denied;
        that.Disabled = dto.Disabled;
        that.ExistsInDatabase = dto.ExistsInDatabase;
        if (includeId)
        {
            that.UserID = dto.UserID;
        }
        return that;
    }
}
