/*
 * Repository for base topics. It gets, creates and saves topics, and reads their history records
 * in full, for one file path, or for an exact subfolder. It also lists the topics for a company,
 * farm and field, with a mobile flag.
 */
using System.Collections.Generic;
using System;
using System.Threading.Tasks;

namespace CropRecordsPCL.Models.FileSync
{
    public interface IFileSyncTopicBaseRepository
    {
        Task<IFileSyncTopicBase> GetByID(System.Guid id);

        IFileSyncTopicBase CreateNew();

        Task<List<IFileSyncTopicHistoryBase>> GetFileSyncTopicHistories(IFileSyncTopicBase fileSyncTopic);

        Task<IFileSyncTopicHistoryBase> GetFileSyncTopicHistoryForFilePath(IFileSyncTopicBase fileSyncTopic, string filePath);

        Task<List<IFileSyncTopicBase>> FileSyncTopicsForField(ICompany company, IFarm farm, IField field, bool mobile);

        Task<List<IFileSyncTopicHistoryBase>> GetFileSyncTopicHistoriesInExactSubFolder(IFileSyncTopicBase fileSyncTopicBase, String folderPath);

        /// <summary>
        /// Takes the topic as an argument, although IFileSyncTopicBase also has its own Save.
        /// </summary>
        Task Save(IFileSyncTopicBase fileSyncTopicBase);
    }
}
