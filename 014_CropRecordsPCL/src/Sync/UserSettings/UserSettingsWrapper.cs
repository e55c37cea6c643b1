/*
 * Extension method on the server connection that fetches the current user's settings by sending an
 * empty request through SimpleServerRequest. It returns the reply DTO, or null when the call did
 * not succeed. The file also holds key/value row classes for settings data.
 */
using CropRecordsPCL.ServerConnection;
using System.Threading.Tasks;


namespace CropRecordsPCL.Sync.UserSettings
{
    public static class GetUsersSettings_V1
    {
        public static async Task<GetUserSettingsResultDTO_V1?> GetUserSettingsV1(this CropRecordsPCL.ServerConnection.MELLAREXServerConnection serverConnection)
        {
            GetUserSettingsRequestDTO_V1 request = new GetUserSettingsRequestDTO_V1();
            SRServerRequestResult<GetUserSettingsResultDTO_V1> result = 
                await serverConnection.SimpleServerRequest<GetUserSettingsRequestDTO_V1, GetUserSettingsResultDTO_V1>(request).ConfigureAwait(false);

            return result.Success ? result.Result : null;     // NOTE: This may be a legit null response - not nessessarilly an error. Still need error processing if not success.
        }
    }

    /// <summary>
    /// Settings starts as an empty list, so a new wrapper has no rows rather than null.
    /// </summary>
    public class UserSettingsWrapper
    { 
        public System.Collections.Generic.List<UserSettingRow> Settings { get; set; } = new System.Collections.Generic.List<UserSettingRow>();

    }

    public class UserSettingRow
    { 
        public string SettingKey { get; set; } = "";
        public string SettingValue { get; set; } = "";
    }

}
