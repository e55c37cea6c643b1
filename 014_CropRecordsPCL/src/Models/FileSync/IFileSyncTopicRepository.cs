/*
 * Main query and maintenance contract for sync topics. It gets, creates and saves topics, lists
 * them overall or by field, by farm and field, or by farm for Rx topics, and reads their files,
 * file filters and history records. Other members fetch unprocessed topic and archive histories up
 * to a MaxRecords limit. Still others handle folder moves and renames, find file paths with
 * several new histories, and purge a topic or its files.
 */
using System;
using System.Collections.Generic;
using NetTopologySuite.Mathematics;
using System.Threading.Tasks;

namespace CropRecordsPCL.Models.FileSync
{
    public interface IFileSyncTopicRepository
    {
        Task<IFileSyncTopic> GetByID(Guid id);

        IFileSyncTopic CreateNew();

        Task Save(IFileSyncTopic fileSyncTopic);

        /// <summary>
        /// Takes an operation type string and a long MaxRecords limit, while the archive variant
        /// below takes only the limit.
        /// </summary>
        Task<List<IFileSyncTopicHistory>> GetUnProcessedFileSyncTopicHistories(IFileSyncTopic fileSyncTopic, string OperationType, long MaxRecords);

        Task<List<IFileSyncArchiveHistory>> GetUnProcessedFileSyncArchiveHistories(IFileSyncTopic fileSyncTopic, long MaxRecords);

        /// <summary>
        /// Filters come in async and blocking forms, as do the folder file queries below.
        /// </summary>
        Task<List<IFileSyncFileFilter>> FileSyncFileFiltersAsync(IFileSyncTopic fileSyncTopic);

        List<IFileSyncFileFilter> FileSyncFileFilters(IFileSyncTopic fileSyncTopic);

        Task<List<IFileSyncTopic>> FileSyncTopics();

        Task<List<IFileSyncTopic>> FileSyncTopics(IField field);

        Task<List<IFileSyncTopic>> FileSyncTopics(IFarm farm, IField field);

        Task<List<IFileSyncFile>> GetFileSyncFilesNotDownloaded(IFileSyncTopic fileSyncTopic);

        Task<List<IFileSyncFile>> GetFileSyncFiles(IFileSyncTopic fileSyncTopic, bool IncludeDeleted);

        List<IFileSyncFile> GetFileSyncFilesForFolder(IFileSyncTopic fileSyncTopic, FilePathApp folder, bool includeDeleted);

        Task<List<IFileSyncFile>> GetFileSyncFilesForFolderAsync(IFileSyncTopic fileSyncTopic, FilePathApp folder, bool IncludeDeleted);

        Task<List<IFileSyncTopic>> FileSyncTopicsThatNeedMoved();

        Task<List<IFileSyncTopic>> FileSyncTopicsThatAreActiveButNotFolderPathOwner();

        /// <summary>
        /// Takes the topic and its old and new folder paths, and returns a FolderRenamedResult.
        /// </summary>
        Task<FolderRenamedResult> FolderRenamedUpdateDatabase(IFileSyncTopic fileSyncTopic, FilePathApp OldFolderName, FilePathApp NewFolderName);

        /// <summary>
        /// The FolderMoveID passed here is the same kind of Guid stored on each IFileSyncFile.
        /// </summary>
        Task<bool> FolderMoveComplete(IFileSyncTopic fileSyncTopic, Guid FolderMoveID);

        Task<List<IFileSyncTopicHistory>> GetFileSyncTopicHistories(IFileSyncTopic fileSyncTopic);

        Task<IFileSyncTopicHistory> GetFileSyncTopicHistoryForFilePath(IFileSyncTopic fileSyncTopic, string filePath);

        Task<List<IFileSyncTopicHistory>> GetFileSyncTopicHistoriesInExactSubFolder(IFileSyncTopic fileSyncTopic, string folderPath);

        Task<List<IFarm>> FarmsWithTopics();

        Task PurgeFileSyncTopic2(IFileSyncTopic fileSyncTopic);

        Task<List<string>> GetConflictingTopicFolderLocations();

        Task<List<string>> GetFilePathsWithMultipleNewHistories(IFileSyncTopic fileSyncTopic);

        Task PreventDuplicatesInNewHistories(IFileSyncTopic fileSyncTopic);

        Task CheckForInactiveFileSyncTopicsWithFileSyncTopicHistories(IFileSyncTopic fileSyncTopic);

        Task PurgeFiles(IFileSyncTopic fileSyncTopic, RemoveFiles_Status removeFilesStatus);

        Task<List<IFileSyncTopicHistory>> GetNewFileSyncTopicHistoriesForFilePath(IFileSyncTopic fileSyncTopic, string filePath);

        /// <summary>
        /// Takes only a farm, unlike the other topic listings, which take a field or a farm and a
        /// field.
        /// </summary>
        Task<List<IFileSyncTopic>> GetActiveRxFileSyncTopics(IFarm farm);


    }
}
