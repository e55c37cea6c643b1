/*
 * Lists the stored fields of a user account so the user row and its transfer object share one
 * shape. The profile picture and its thumbnail each come as a storage key, a size and an
 * extension, with key and extension nullable. Permissions and histories are plain strings, and
 * account state is a set of flags and dates.
 */
namespace CropRecordsPCL.Models.Login.UserData;

/// <summary>
/// Stored fields of a user account, shared by the user row and its DTO.
/// </summary>
public interface IUserProperties
{
    bool ShowInDirectory { get; set; }
    /// <summary>
    /// Key and extension are nullable, but the size is a non-nullable long, so a picture-less user
    /// still carries a size value.
    /// </summary>
    string? ProfilePicture_Key { get; set; }
    long ProfilePicture_Size { get; set; }
    string? ProfilePicture_Extension { get; set; }
    string? ProfilePictureThumbnail_Key { get; set; }
    long ProfilePictureThumbnail_Size { get; set; }
    string? ProfilePictureThumbnail_Extension { get; set; }
    string DeletionStatus { get; set; }
    Guid AzureEntraOid { get; set; }
    Guid UserID { get; set; }
    string UserType { get; set; }
    string UserName { get; set; }
    Guid ClientDatabaseID { get; set; }
    string UserStatusType { get; set; }
    string ActivationType { get; set; }
    string UserTimeZone { get; set; }
    bool AccountDisabled { get; set; }
    bool IsAdministrator { get; set; }
    bool IsSwatMapGenerationEnabled { get; set; }
    bool IsQualeVexEnabled { get; set; }
    bool IsSwatMapBuilderEnabled { get; set; }
    bool IsBeldavioEmployee { get; set; }
    string AdminCropPermissions { get; set; }
    string AdminWeedPermissions { get; set; }
    string AdminHerbicidePermissions { get; set; }
    DateTime DateCreated { get; set; }
    bool ConfirmationEmailSent { get; set; }
    DateTime ConfirmationEmailSentDate { get; set; }
    string ConfirmationHistory { get; set; }
    DateTime DateConfirmed { get; set; }
    bool MarketingEmails { get; set; }
    string MarketingEmailsHistory { get; set; }
    bool SendNoEmail { get; set; }
}
