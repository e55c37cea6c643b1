/*
 * Per-user desktop settings are held as a data string with a verifier string. A repository loads
 * or creates, saves and deletes them, reporting success.
 */
using System;

namespace CropRecordsClientDB
{
    public interface IUserSettings_Desktop
    {
        Guid UserID { get; set; }
        string UserSettingsData { get; set; }
        string UserSettingsVerifier { get; set; }
        bool ExistsInDatabase { get; set; }
    }

    public interface IUserSettings_Desktop_Repository
    {
        IUserSettings_Desktop LoadOrCreateNew(Guid userID);
        bool Save(IUserSettings_Desktop userSettingsDesktop);
        bool Delete(IUserSettings_Desktop userSettingsDesktop);
    }
}
