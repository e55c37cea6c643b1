/*
 * Async store for per-user settings addressed by user ID and setting key. It can create, get,
 * save, delete and list settings, and answer yes/no checks for several user roles.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace CropRecordsPCL.Models.Login.UserSettings
{
    public interface IUserSettingRepository
    {
        Task<IUserSetting> CreateNew( Guid userID, string settingKey );
        Task<IUserSetting> GetByIDAsync(Guid userID, string settingKey );
        Task<bool> SaveAsync( IUserSettingProperties userSetting );
        Task<bool> DeleteAsync( IUserSetting userSetting );
        Task<IEnumerable<IUserSettingProperties>> GetAllSettingsAsync(Guid userID);


        /// <summary>
        /// Each role check takes only a user ID and returns true or false.
        /// </summary>
        Task<bool> IsWebAppTester( Guid userID );
        Task<bool> IsPesslAdmin( Guid userID );
        Task<bool> IsPolygridsAdmin( Guid userID );
        Task<bool> IsSoilTestFormatAdmin( Guid userID );
        Task<bool> IsFieldMapViewerAdmin( Guid userID );
    }
}
