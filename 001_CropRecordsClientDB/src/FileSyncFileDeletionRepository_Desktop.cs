/*
 * Removes the file-sync topics of every field that the farm repository reports as deleted. It
 * works field by field and topic by topic through
 * FileSyncTopicRepository_Desktop.RemoveFileSyncTopicCompletely.
 */
using CropRecordsClientDB.Models.FileSync;
using CropRecordsPCL.Models;
using CropRecordsPCL.Models.FileSync;
using System;
using System.Threading.Tasks;

namespace CropRecordsClientDB
{
    [CropRecordsPCL.SRDISingletonAsInterfaces]
    public class FileSyncFileDeletionRepository_Desktop : IFileSyncFileDeletionRepository
    {
        IFarmRepository _farmRepository;
        IFileSyncTopicRepository _fileSyncTopicRepository;

        public FileSyncFileDeletionRepository_Desktop(
            IFarmRepository farmRepository,
            IFieldRepository fieldRepository,
            IFileSyncTopicRepository fileSyncTopicRepository)
        {
            _farmRepository = farmRepository;
            _fileSyncTopicRepository = fileSyncTopicRepository;
        }

        /// <summary>
        /// Handles deleted fields one after another, awaiting each. Returns true once the loop
        /// finishes, whatever each per-field call returned.
        /// </summary>
        public async Task<bool> DeleteFileSyncFilesForDeletedFields(IFarm farm, IClientDeviceUser clientDeviceUser)
        {
            var deletedFields = _farmRepository.DeletedFields(farm);
            foreach (IField field in deletedFields)
            {
                await DeleteFileSyncFilesForDeletedField(farm, field,clientDeviceUser).ConfigureAwait(false);
            }
            return true;
        }

        private async Task<bool> DeleteFileSyncFilesForDeletedField(IFarm farm, IField field, IClientDeviceUser clientDeviceUser)
        {
            // The topics are fetched before the type check, so this query runs even when the
            // removal below is skipped.
            var topicsForThisField = await _fileSyncTopicRepository.FileSyncTopics(farm, field).ConfigureAwait(false);
            var repo = _fileSyncTopicRepository as FileSyncTopicRepository_Desktop;
            // Removal needs the concrete desktop repository. With any other
            // IFileSyncTopicRepository implementation nothing is removed and false is returned.
            if (repo == null)
            {
                return false;
            }
            foreach (IFileSyncTopic fileSyncTopic in topicsForThisField)
            {
                await repo.RemoveFileSyncTopicCompletely(fileSyncTopic,clientDeviceUser).ConfigureAwait(false);
            }

            return false;
        }
    }
}
