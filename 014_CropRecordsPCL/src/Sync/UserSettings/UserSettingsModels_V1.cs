/*
 * Empty request and string reply (settings data plus a verifier) for the user-settings server
 * call.
 */
using Newtonsoft.Json;

namespace CropRecordsPCL.Sync.UserSettings
{
    public class GetUserSettingsRequestDTO_V1
    {
        public GetUserSettingsRequestDTO_V1()
        {

        }
    }
    public class GetUserSettingsResultDTO_V1
    {
        public string UserSettingsData { get; set; } = "";
        public string UserSettingsVerifier { get; set; } = "";
    }
}
