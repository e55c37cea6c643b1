/*
 * Maps user fields between IUserProperties implementers and adds small queries on them. ToDto
 * snapshots all fields. FromDto updates a target in place, guards the id and user name behind
 * flags, and returns the target. IsConsultant, IsFarmer and SetUserType all go through UserType,
 * so comparisons and writes use the same literal table.
 */
namespace CropRecordsPCL.Models.Login.UserData;

public static class UserPropertiesExtensions {
	/// <summary>
	/// Copies all thirty-three properties, UserID and UserName included.
	/// </summary>
	public static UserDto ToDto(this IUserProperties that) => new UserDto {
		ShowInDirectory = that.ShowInDirectory,
		ProfilePicture_Key = that.ProfilePicture_Key,
		ProfilePicture_Size = that.ProfilePicture_Size,
		ProfilePicture_Extension = that.ProfilePicture_Extension,
		ProfilePictureThumbnail_Key = that.ProfilePictureThumbnail_Key,
		ProfilePictureThumbnail_Size = that.ProfilePictureThumbnail_Size,
		ProfilePictureThumbnail_Extension = that.ProfilePictureThumbnail_Extension,
		DeletionStatus = that.DeletionStatus,
		AzureEntraOid = that.AzureEntraOid,
		UserID = that.UserID,
		UserType = that.UserType,
		UserName = that.UserName,
		ClientDatabaseID = that.ClientDatabaseID,
		UserStatusType = that.UserStatusType,
		ActivationType = that.ActivationType,
		UserTimeZone = that.UserTimeZone,
		AccountDisabled = that.AccountDisabled,
		IsAdministrator = that.IsAdministrator,
		IsSwatMapGenerationEnabled = that.IsSwatMapGenerationEnabled,
		IsQualeVexEnabled = that.IsQualeVexEnabled,
		IsSwatMapBuilderEnabled = that.IsSwatMapBuilderEnabled,
		IsBeldavioEmployee = that.IsBeldavioEmployee,
		AdminCropPermissions = that.AdminCropPermissions,
		AdminWeedPermissions = that.AdminWeedPermissions,
		AdminHerbicidePermissions = that.AdminHerbicidePermissions,
		DateCreated = that.DateCreated,
		ConfirmationEmailSent = that.ConfirmationEmailSent,
		ConfirmationEmailSentDate = that.ConfirmationEmailSentDate,
		ConfirmationHistory = that.ConfirmationHistory,
		DateConfirmed = that.DateConfirmed,
		MarketingEmails = that.MarketingEmails,
		MarketingEmailsHistory = that.MarketingEmailsHistory,
		SendNoEmail = that.SendNoEmail,
	};

	/// <summary>
	/// Overwrites the thirty-one unguarded fields unconditionally, nulls included, then applies the
	/// two guarded ones. For example, FromDto(dto) with default flags keeps the target's UserID and
	/// UserName but takes everything else, so an AccountDisabled of true on dto disables the
	/// target.
	/// </summary>
	public static IUserProperties FromDto(this IUserProperties that, IUserProperties dto, bool includeId = false, bool includeUsername = false) {
		that.ShowInDirectory                = dto.ShowInDirectory;
		that.ProfilePicture_Key             = dto.ProfilePicture_Key;
		that.ProfilePicture_Size            = dto.ProfilePicture_Size;
		that.ProfilePicture_Extension       = dto.ProfilePicture_Extension;
		that.ProfilePictureThumbnail_Key          = dto.ProfilePictureThumbnail_Key;
		that.ProfilePictureThumbnail_Size         = dto.ProfilePictureThumbnail_Size;
		that.ProfilePictureThumbnail_Extension    = dto.ProfilePictureThumbnail_Extension;
		that.DeletionStatus = dto.DeletionStatus;
		that.AzureEntraOid = dto.AzureEntraOid;
		that.UserType = dto.UserType;
		that.ClientDatabaseID = dto.ClientDatabaseID;
		that.UserStatusType = dto.UserStatusType;
		that.ActivationType = dto.ActivationType;
		that.UserTimeZone = dto.UserTimeZone;
		that.AccountDisabled = dto.AccountDisabled;
		that.IsAdministrator = dto.IsAdministrator;
		that.IsSwatMapGenerationEnabled = dto.IsSwatMapGenerationEnabled;
		that.IsQualeVexEnabled = dto.IsQualeVexEnabled;
		that.IsSwatMapBuilderEnabled = dto.IsSwatMapBuilderEnabled;
		that.IsBeldavioEmployee = dto.IsBeldavioEmployee;
		that.AdminCropPermissions = dto.AdminCropPermissions;
		that.AdminWeedPermissions = dto.AdminWeedPermissions;
		that.AdminHerbicidePermissions = dto.AdminHerbicidePermissions;
		that.DateCreated = dto.DateCreated;
		that.ConfirmationEmailSent = dto.ConfirmationEmailSent;
		that.ConfirmationEmailSentDate = dto.ConfirmationEmailSentDate;
		that.ConfirmationHistory = dto.ConfirmationHistory;
		that.DateConfirmed = dto.DateConfirmed;
		that.MarketingEmails = dto.MarketingEmails;
		that.MarketingEmailsHistory = dto.MarketingEmailsHistory;
		that.SendNoEmail = dto.SendNoEmail;

		// The key is left alone by default, so updating a stored user from incoming data cannot
		// repoint it at another id.
		if (includeId) {
			that.UserID = dto.UserID;
		}
		// The user name is guarded separately from the id, so a caller can take one without the
		// other.
		if (includeUsername) {
			that.UserName = dto.UserName;
		}

		// Returning the target lets calls chain, as in user.FromDto(dto).ToDto().
		return that;
	}

	public static bool IsInternalUser(this IUserProperties that) => that.UserName.EndsWith("@internal.example");
	/// <summary>
	/// Uses string equality with the literal from UserType.GetLiteral; a null UserType gives false.
	/// </summary>
	public static bool IsConsultant(this IUserProperties that)   => that.UserType == UserType.Consultant;
	public static bool IsFarmer(this IUserProperties that)       => that.UserType == UserType.Farmer;

	/// <summary>
	/// Stores the literal for the enum value, so a later IsFarmer or IsConsultant on the same
	/// object returns true for the matching type.
	/// </summary>
	public static void SetUserType(this IUserProperties that, UserType.Values type) {
		that.UserType = UserType.GetLiteral(type);
	}

	/// <summary>
	/// Builds the two-field summary from the current UserID and UserName.
	/// </summary>
	public static UserDetailsDto ToDetails(this IUserProperties that) => new UserDetailsDto {
		UserID = that.UserID,
		UserName = that.UserName
	};
}
