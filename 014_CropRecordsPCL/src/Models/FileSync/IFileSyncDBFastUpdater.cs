/*
 * Writes a list of fast-update rows to the database. An asynchronous form and a blocking form are
 * offered, and each returns a bool.
 */
using System.Collections.Generic;
using NLog;
using System.Threading.Tasks;

namespace CropRecordsPCL.Models.FileSync
{
    public interface IFileSyncDBFastUpdater
    {
        Task<bool> FileSyncDBUpdateFastAsync(List<IBaseRow_FastUpdate3> fastUpdates);

        bool FileSyncDBUpdateFast(List<IBaseRow_FastUpdate3> fastUpdates);
    }
}
