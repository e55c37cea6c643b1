/*
 * Gets or creates file sync settings; FileSyncSettings takes no argument and returns one settings
 * object.
 */
using System.Threading.Tasks;

namespace CropRecordsPCL.Models.FileSync
{
    public interface IFileSyncSettingRepository
    {
        Task<IFileSyncSetting> GetByID(System.Guid id);

        IFileSyncSetting CreateNew();

        Task<IFileSyncSetting> FileSyncSettings();
    }
}
