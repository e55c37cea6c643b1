/*
 * Exposes topic history through its base interface by forwarding to
 * FileSyncTopicHistoryRepository_Desktop. Lookups and new instances come from that repository.
 * Saving is delegated to the object being saved.
 */
using System;
using System.Threading.Tasks;
using CropRecordsPCL.Models.FileSync;
using CropRecordsClientDB.Models.FileSync;
using CropRecordsClientDB.Database;

namespace CropRecordsClientDB.Models.FileSync
{
    [CropRecordsPCL.SRRepo]
    public class FileSyncTopicHistoryBaseRepository_Desktop : CropRecordsPCL.Models.FileSync.IFileSyncTopicHistoryBaseRepository
    {
        private readonly FileSyncTopicHistoryRepository_Desktop _fileSyncTopicHistoryRepository;

        public FileSyncTopicHistoryBaseRepository_Desktop(FileSyncTopicHistoryRepository_Desktop fileSyncTopicHistoryRepository)
        {
            _fileSyncTopicHistoryRepository = fileSyncTopicHistoryRepository;
        }

        public async Task<IFileSyncTopicHistoryBase> GetByID(Guid id)
        {
            // The result comes from the wrapped repository's GetByID and is returned as the base
            // interface type.
            return await _fileSyncTopicHistoryRepository.GetByID(id).ConfigureAwait(false);
        }

        public IFileSyncTopicHistoryBase CreateNew()
        {
            return _fileSyncTopicHistoryRepository.CreateNew();
        }

        /// <summary>
        /// The repository adds no logic here; the object's own Save decides where and how it is
        /// stored.
        /// </summary>
        public async Task Save(IFileSyncTopicHistoryBase fileSyncTopicHistoryBase)
        {
            await fileSyncTopicHistoryBase.Save();
        }
    }
}
