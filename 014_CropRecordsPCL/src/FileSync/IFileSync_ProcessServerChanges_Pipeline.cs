/*
 * Accepts sync topics one at a time, has a separate call marking the last topic as added, and
 * exposes a Completion task to await.
 */
using CropRecordsPCL.Models;
using CropRecordsPCL.Models.FileSync;
using System.Threading.Tasks;

namespace CropRecordsPCL.FileSync;

public interface IFileSync_ProcessServerChanges_Pipeline
{
    Task AddFileSyncTopic(IFileSyncTopic fileSyncTopic);

    void AddedLastFileSyncTopic();

    Task Completion();
}
