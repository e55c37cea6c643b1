/*
 * Handles Exclude entries for directories sent by the server. Each entry's path is handed to the
 * exclusion repository for its topic, and the history entry is then returned, marked no longer
 * new, as the only row to write.
 */
using CropRecordsPCL.FileSync;
using CropRecordsPCL.Models;
using CropRecordsPCL.Models.FileSync;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

namespace CropRecordsPCL.FileSync.ServerChangeTypes
{
    public class ExcludeDirectoryServerChangeType : ServerChangeType
    {
        readonly IFileSyncTopicDirectoryExclusionRepository fileSyncTopicDirectoryExclusionRepository;

        public ExcludeDirectoryServerChangeType(IFileSyncTopicDirectoryExclusionRepository fileSyncTopicDirectoryExclusionRepository) : base()
        {
            this.fileSyncTopicDirectoryExclusionRepository = fileSyncTopicDirectoryExclusionRepository;
        }

        public List<IFileSyncTopicHistory> FilterFileSyncTopicHistoriesForThisChangeType(List<IFileSyncTopicHistory> fileSyncTopicHistories)
        {
            return fileSyncTopicHistories.Where(fsth => fsth.IsDirectory && fsth.Operation == "Exclude").ToList();
        }


        /// <summary>
        /// The counter is raised before the check, so a rejected entry is still counted, and a
        /// rejected entry returns an empty list. The exclusion is written through the repository at
        /// once rather than through the returned rows. The path is passed as the entry gives it,
        /// without joining it to the topic folder.
        /// </summary>
        public async Task<List<IBaseRow_FastUpdate3>> ProcessTopicHistoryEntryFast(IFileSyncTopic fileSyncTopic, IFileSyncTopicHistory fileSyncTopicHistory, List<IFileSyncFileFilter> topicFileFilters, FileSyncCache fileSyncCache, CRFileSyncClientOptions fileSyncClientOptions, FileSyncStatusStruct fileSyncStatus)
        {
            await fileSyncStatus.IncrementCounter("NumberOfDirectoriesExcluded").ConfigureAwait(false);

            List<IBaseRow_FastUpdate3> retval = new List<IBaseRow_FastUpdate3>();

            if (!itIsAndExcludeDirectoryRequest(fileSyncTopicHistory))
            {
                return retval;
            }

            // Save the exclustion.
            await fileSyncTopicDirectoryExclusionRepository.AddDirectoryExclusion(fileSyncTopic, fileSyncTopicHistory.FilePathApp.ToString()).ConfigureAwait(false);

            // Save the topic history file    
            fileSyncTopicHistory.NewHistory = false;
            retval.Add(fileSyncTopicHistory);

            return retval;

        }

        /// <summary>
        /// Applies the same condition as the filter to one entry.
        /// </summary>
        private bool itIsAndExcludeDirectoryRequest(IFileSyncTopicHistory fileSyncTopicHistory)
        {
            if (fileSyncTopicHistory.Operation != "Exclude")
            {
                return false;
            }
            return fileSyncTopicHistory.IsDirectory;
        }
    }
}
