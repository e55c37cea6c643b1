/*
 * Contract for one kind of server change. It filters a list of topic histories down to the entries
 * of its own kind, and it processes a single history entry against topic filters, a shared cache,
 * client options and status. Processing returns rows for fast update.
 */
using CropRecordsPCL.Models;
using CropRecordsPCL.Models.FileSync;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace CropRecordsPCL.FileSync.ServerChangeTypes;

public interface ServerChangeType
{
    List<IFileSyncTopicHistory> FilterFileSyncTopicHistoriesForThisChangeType(List<IFileSyncTopicHistory> fileSyncTopicHistories);

    Task<List<IBaseRow_FastUpdate3>> ProcessTopicHistoryEntryFast(IFileSyncTopic fileSyncTopic, IFileSyncTopicHistory fileSyncTopicHistory, List<IFileSyncFileFilter> topicFileFilters, FileSyncCache fileSyncCache, CRFileSyncClientOptions fileSyncClientOptions, FileSyncStatusStruct fileSyncStatus);
}
