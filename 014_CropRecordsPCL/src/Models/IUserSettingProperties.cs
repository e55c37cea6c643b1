namespace CropRecordsPCL.Models;

/// <summary>
/// One named setting of a user.
/// </summary>
public interface IUserSettingProperties
{
    Guid UserID { get; set; }
    string SettingKey { get; set; }
    string SettingValue { get; set; }
}
