/*
 * Hands out settings records per user. LoadOrCreateNew loads a record and, if it has no row yet,
 * inserts one, so every record it returns is already stored. Save and Delete accept only the
 * concrete UserSettings_Desktop type, report false for null, and otherwise report true.
 */
using CropRecordsPCL.Sync.UserSettings;
using System;
using System.Data.SQLite;
using System.Net.Http;
using System.Net.Http.Headers;

namespace CropRecordsClientDB
{
    public class UserSettings_Desktop_Repository : IUserSettings_Desktop_Repository
    {
        private readonly DBInfo _userDbInfo;
        public UserSettings_Desktop_Repository(DBInfo userDbInfo)
        {
            _userDbInfo = userDbInfo;
        }
        public IUserSettings_Desktop LoadOrCreateNew(Guid userID)
        {
            // Guid.Empty gives null rather than a record, so callers must check the ID or the
            // result.
            if (userID == Guid.Empty) { return null; }

            UserSettings_Desktop userSettings = new UserSettings_Desktop(_userDbInfo, userID);

            if (!userSettings.ExistsInDatabase)
            {
                // Stores an empty record, so later Save calls find the row and update it.
                userSettings.Save();
            }

            return userSettings;
        }

        /// <summary>
        /// Any other IUserSettings_Desktop implementation makes the cast throw
        /// InvalidCastException.
        /// </summary>
        public bool Save(IUserSettings_Desktop userSettingsDesktop)
        {
            if (userSettingsDesktop == null) { return false; }
            ((UserSettings_Desktop)userSettingsDesktop).Save();
            return true;
        }

        public bool Delete(IUserSettings_Desktop userSettingsDesktop)
        {
            if (userSettingsDesktop == null) { return false; }
            // A record that was never stored is skipped, yet the method still returns true.
            if (userSettingsDesktop.ExistsInDatabase)
            {
                ((UserSettings_Desktop)userSettingsDesktop).Delete();
            }

            return true;
        }
    }
}
