/*
 * Declares a store for file sync archive histories: async lookup by Guid, synchronous creation,
 * the most recent entry or the full list for one topic and file pair, and
 * DeleteAllFileSyncArchiveHistories.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace CropRecordsPCL.Models.FileSync;

public interface IFileSyncArchiveHistoryRepository
{
    public Task<IFileSyncArchiveHistory> GetByID(Guid id);
    public IFileSyncArchiveHistory CreateNew();

    public Task<IFileSyncArchiveHistory> GetMostRecentFileSyncArchiveHistory(IFileSyncTopic fileSyncTopic, IFileSyncFile fileSyncFile);

    public Task<List<IFileSyncArchiveHistory>> FileSyncArchiveHistories(IFileSyncTopic fileSyncTopic, IFileSyncFile fileSyncFile);
    
    public Task DeleteAllFileSyncArchiveHistories();
}
