using SQLite;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace CropRecordsPCL.Models.FileSync
{
    /// <summary>
    /// Repository for download filters, including the preset sets of filters.
    /// </summary>
    public interface IFileSyncFileFilterRepository
    {
        Task<IFileSyncFileFilter> GetByID(System.Guid id);

        IFileSyncFileFilter CreateNew();

        Task<List<IFileSyncFileFilter>> FileSyncFileFilters();

        /// <summary>
        /// Removes every filter.
        /// </summary>
        Task DeleteAllFilters();

        Task CreateDownloadEverythingFilters();

        Task CreateDownloadNothingFilters();

        Task CreateExcludeObvaTraRxFilesDirectory();

        Task CreateTestFilters();

        /// <summary>
        /// This checks the Master.fileSyncFileFilters property to see if any inclusion or exclusion filters have
        /// changed since the last time it was called.
        /// </summary>
        Task<List<IFileSyncTopic>> FiltersChanged(List<IFileSyncFileFilter> fileSyncFileFilters);

        /// <summary>
        /// Finds all the FileSyncTopics that contain files that meet the exclusion and inclusion filters
        /// </summary>
        /// <returns>list of FileSyncTopics that have files that met an inclusion or exclusion filter</returns>
        Task<List<IFileSyncTopic>> FindTopicsForFilters(List<IFileSyncFileFilter> fileSyncFileFilters);

        /// <summary>
        /// Builds a filter that includes this file, using the full filter list for context.
        /// </summary>
        Task<IFileSyncFileFilter> CreateFilterToIncludeFileInFileSync(IFileSyncFile fileSyncFile, IClientDeviceUser clientDeviceUser, List<IFileSyncFileFilter> allFilters);

        /// <summary>
        /// Gets all filters that reference the FieldID for the field that the file is in
        /// </summary>
        /// <param name="fsf">the file to use to reference the field</param>
        /// <returns>a list of all file filters that are used by this field</returns>
        Task<List<IFileSyncFileFilter>> GetFiltersForFileSyncFile(IFileSyncFile fsf);

        /// <summary>
        /// The methods that return topic lists return the topics affected by the filter change, so
        /// their files can be evaluated again.
        /// </summary>
        Task<List<IFileSyncTopic>> CreateExcludeFarmFilters(System.Guid farmID);

        Task<List<IFileSyncTopic>> CreateExcludeModDataFilters();

        /// <summary>
        /// Deletes mod data filters
        /// </summary>
        /// <returns>List of FileSyncTopics that were affected by removal of the filters</returns>
        Task<List<IFileSyncTopic>> RemoveExcludeModDataFilters();

        /// <summary>
        /// Reports whether mod data is excluded.
        /// </summary>
        Task<bool> ModDataExcluded();

        Task<List<IFileSyncTopic>> DeleteExcludeFarmFilters(System.Guid farmID);
    }
}
