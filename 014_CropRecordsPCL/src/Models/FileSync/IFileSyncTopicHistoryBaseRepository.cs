/*
 * Gets, creates and saves base topic history records; Save takes the record as an argument.
 */
using System.Threading.Tasks;

namespace CropRecordsPCL.Models.FileSync
{
    public interface IFileSyncTopicHistoryBaseRepository
    {
        Task<IFileSyncTopicHistoryBase> GetByID(System.Guid id);

        IFileSyncTopicHistoryBase CreateNew();

        Task Save(IFileSyncTopicHistoryBase fileSyncTopicHistoryBase);
    }
}
