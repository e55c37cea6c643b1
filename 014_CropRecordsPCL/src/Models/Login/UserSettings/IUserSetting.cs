namespace CropRecordsPCL.Models.Login.UserSettings
{
    /// <summary>
    /// A stored user setting, as the setting repository hands it out.
    /// </summary>
    public interface IUserSetting : IUserSettingProperties
    {
    }
}
