/*
 * Flat settable copy of every IUserProperties field, which UserPropertiesExtensions.ToDto fills
 * and FromDto reads. Nullable annotations mark only the profile picture key and extension fields
 * as optional.
 */
namespace CropRecordsPCL.Models.Login.UserData;

/// <summary>
/// Data transfer object for user properties.
/// </summary>
public class UserDto : IUserProperties {
	public bool ShowInDirectory { get; set; }
	/// <summary>
	/// The picture and its thumbnail are each described by a key, a size and an extension; on a new
	/// instance the key is null and the size zero.
	/// </summary>
	public string? ProfilePicture_Key { get; set; }
	public long ProfilePicture_Size { get; set; }
	public string? ProfilePicture_Extension { get; set; }
	public string? ProfilePictureThumbnail_Key { get; set; }
	public long ProfilePictureThumbnail_Size { get; set; }
	public string? ProfilePictureThumbnail_Extension { get; set; }
	public string DeletionStatus { get; set; }
	public Guid AzureEntraOid { get; set; }
	/// <summary>
	/// FromDto copies UserID and UserName only when its includeId and includeUsername flags are
	/// set, unlike every other field here.
	/// </summary>
	public Guid UserID { get; set; }
	public string UserType { get; set; }
	public string UserName { get; set; }
	public Guid ClientDatabaseID { get; set; }
	public string UserStatusType { get; set; }
	public string ActivationType { get; set; }
	public string UserTimeZone { get; set; }
	public bool AccountDisabled { get; set; }
	public bool IsAdministrator { get; set; }
	public bool IsSwatMapGenerationEnabled { get; set; }
	public bool IsQualeVexEnabled { get; set; }
	public bool IsSwatMapBuilderEnabled { get; set; }
	public bool IsBeldavioEmployee { get; set; }
	public string AdminCropPermissions { get; set; }
	public string AdminWeedPermissions { get; set; }
	public string AdminHerbicidePermissions { get; set; }
	/// <summary>
	/// DateCreated, ConfirmationEmailSentDate and DateConfirmed are non-nullable, so an unset value
	/// reads as DateTime.MinValue rather than null.
	/// </summary>
	public DateTime DateCreated { get; set; }
	public bool ConfirmationEmailSent { get; set; }
	public DateTime ConfirmationEmailSentDate { get; set; }
	public string ConfirmationHistory { get; set; }
	public DateTime DateConfirmed { get; set; }
	public bool MarketingEmails { get; set; }
	public string MarketingEmailsHistory { get; set; }
	public bool SendNoEmail { get; set; }
}
