/*
 * Handles Include entries for directories sent by the server. Each entry's path is handed to the
 * exclusion repository's RemoveDirectoryExclusion for its topic, and the history entry is then
 * returned, marked no longer new, as the only row to write.
 */
using CropRecordsPCL.FileSync;
using CropRecordsPCL.Models;
using CropRecordsPCL.Models.FileSync;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

namespace CropRecordsPCL.FileSync.ServerChangeTypes
{
    public class IncludeDirectoryServerChangeType : ServerChangeType
    {
        readonly IFileSyncTopicDirectoryExclusionRepository fileSyncTopicDirectoryExclusionRepository;

        public IncludeDirectoryServerChangeType(IFileSyncTopicDirectoryExclusionRepository fileSyncTopicDirectoryExclusionRepository) : base()
        {
            this.fileSyncTopicDirectoryExclusionRepository = fileSyncTopicDirectoryExclusionRepository;
        }

        public List<IFileSyncTopicHistory> FilterFileSyncTopicHistoriesForThisChangeType(List<IFileSyncTopicHistory> fileSyncTopicHistories)
        {
            return fileSyncTopicHistories.Where(fsth => fsth.IsDirectory && fsth.Operation == "Include").ToList();
        }


        /// <summary>
        /// The counter is raised before the check, so a rejected entry is still counted, and a
        /// rejected entry returns an empty list. The repository call is awaited directly rather
        /// than going through the returned rows. The path is passed as the entry gives it, without
        /// joining it to the topic folder.
        /// </summary>
        public async Task<List<IBaseRow_FastUpdate3>> ProcessTopicHistoryEntryFast(IFileSyncTopic fileSyncTopic, IFileSyncTopicHistory fileSyncTopicHistory, List<IFileSyncFileFilter> topicFileFilters, FileSyncCache fileSyncCache, CRFileSyncClientOptions fileSyncClientOptions, FileSyncStatusStruct fileSyncStatus)
        {
            await fileSyncStatus.IncrementCounter("NumberOfDirectoriesIncluded").ConfigureAwait(false);

            List<IBaseRow_FastUpdate3> retval = new List<IBaseRow_FastUpdate3>();

            if (!itIsAndIncludeDirectoryRequest(fileSyncTopicHistory))
            {
                return retval;
            }

            // Remove the directory exclusion.
            await fileSyncTopicDirectoryExclusionRepository.RemoveDirectoryExclusion(fileSyncTopic, fileSyncTopicHistory.FilePathApp.ToString()).ConfigureAwait(false);

            // Save the topic history file    
            fileSyncTopicHistory.NewHistory = false;
            retval.Add(fileSyncTopicHistory);

            return retval;

        }

        /// <summary>
        /// Applies the same condition as the filter to one entry.
        /// </summary>
        private bool itIsAndIncludeDirectoryRequest(IFileSyncTopicHistory fileSyncTopicHistory)
        {
            if (fileSyncTopicHistory.Operation != "Include")
            {
                return false;
            }
            return fileSyncTopicHistory.IsDirectory;
        }
    }
}
