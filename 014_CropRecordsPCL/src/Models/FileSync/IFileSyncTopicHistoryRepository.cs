/*
 * Repository of full topic history records: get by ID, create, save, list the histories of one
 * sync file, and delete all histories.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace CropRecordsPCL.Models.FileSync
{
    public interface IFileSyncTopicHistoryRepository
    {
        Task<IFileSyncTopicHistory> GetByID(Guid id);

        IFileSyncTopicHistory CreateNew();

        Task Save(IFileSyncTopicHistory fileSyncTopicHistory);

        Task<List<IFileSyncTopicHistory>> FileSyncTopicHistories(IFileSyncFile fileSyncFile);

        Task DeleteAllFileSyncTopicHistories();
    }
}
