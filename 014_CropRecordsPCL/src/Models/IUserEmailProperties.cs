namespace CropRecordsPCL.Models;

/// <summary>
/// One e-mail address of a user and its state.
/// </summary>
public interface IUserEmailProperties
{
    Guid UserID { get; set; }
    string Email { get; set; }
    bool Verified { get; set; }
    bool Denied { get; set; }
    bool Disabled { get; set; }
    bool ExistsInDatabase { get; set; }
}
