/*
 * Minimal user reference of id and name, defaulting to an empty Guid and an empty string.
 */
namespace CropRecordsPCL.Models.Login.UserData;

public class UserDetailsDto {
	public Guid UserID { get; set; } = Guid.Empty;
	public string UserName { get; set; } = string.Empty;
}
