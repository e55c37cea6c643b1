/*
 * Loads and stores one user's settings JSON together with a verifier checksum through the settings
 * repository. On load, the SHA-1 of the data with a fixed suffix appended must equal the stored
 * verifier, and only then is the JSON deserialized. A mismatch or a parse failure gives back a
 * default UserSettingsWrapper. On update, the data and verifier are stored exactly as given, and
 * only when one of them has changed.
 */
using CropRecordsPCL.Helper;
using CropRecordsPCL.Sync.UserSettings;
using Newtonsoft.Json;
using System;

namespace CropRecordsClientDB
{
    public class UserSettingsController
    {
        private readonly ClientDeviceUser _clientDeviceUser;
        private readonly IUserSettings_Desktop_Repository _userSettingsDesktopRepository;

        public UserSettingsController(ClientDeviceUser clientDeviceUser, IUserSettings_Desktop_Repository userSettingsDesktopRepository)
        {
            _clientDeviceUser = clientDeviceUser;
            _userSettingsDesktopRepository = userSettingsDesktopRepository;
        }

        /// <summary>
        /// _clientDeviceUser.UserID must not be empty: the repository returns null for Guid.Empty,
        /// and the next line uses the result without checking it.
        /// </summary>
        public UserSettingsWrapper LoadSettingWrapperForUser()
        {
            IUserSettings_Desktop userSettingsDesktop = _userSettingsDesktopRepository.LoadOrCreateNew(_clientDeviceUser.UserID);

            // A newly created record has an empty verifier, so unless the helper returns an empty
            // string the check fails and defaults come back.
            string checkChecksum = Sha1_Helper.SHA1Checksum(userSettingsDesktop.UserSettingsData + "sdfsdfds");
            if (checkChecksum != userSettingsDesktop.UserSettingsVerifier)
            {
                return new UserSettingsWrapper();
            }

            try
            {
                return JsonConvert.DeserializeObject<UserSettingsWrapper>(userSettingsDesktop.UserSettingsData);
            }
            catch (Exception)
            {
                // Breaks into an attached debugger so that bad JSON gets noticed during
                // development; without a debugger it quietly falls back to defaults.
                if (System.Diagnostics.Debugger.IsAttached)
                    System.Diagnostics.Debugger.Break();
                return new UserSettingsWrapper();
            }
        }

        /// <summary>
        /// The verifier is stored without being checked here. It must be the SHA-1 of
        /// userSettingsData plus the same suffix used in LoadSettingWrapperForUser, or the next
        /// load returns defaults.
        /// </summary>
        public void UpdateSettings(string userSettingsData, string userSettingsVerifier)
        {
            IUserSettings_Desktop userSettingsDesktop = _userSettingsDesktopRepository.LoadOrCreateNew(_clientDeviceUser.UserID);


            // Skips the database write when neither string has changed.
            if (userSettingsDesktop.UserSettingsData != userSettingsData || userSettingsDesktop.UserSettingsVerifier != userSettingsVerifier)
            {
                userSettingsDesktop.UserSettingsData = userSettingsData;
                userSettingsDesktop.UserSettingsVerifier = userSettingsVerifier;
                _userSettingsDesktopRepository.Save(userSettingsDesktop);
            }

        }
    }
}
