/*
 * Stages reported during a file sync; Stopped is 0 and so the default.
 */
namespace CropRecordsPCL.FileSync
{
	public enum FileSyncStage
	{
		Stopped,
		Starting,
		CheckingConfiguration,
		ConfiguringTopics,
		ApplyingFilters,
		MovingTopics,
		FindingLocalChanges,
		ProcessingLocalChanges,
		CrawlingDirectories,
		CrawlingDatabase,
		SendChangesToServer,
		GetChangesFromServer,
		ProcessingChangesFromServer,
		UploadingFiles,
		DownloadingFiles,
		WaitingForFilesToTransfer,
		ReplacingFiles,
		SyncComplete,
        /// <summary>
        /// These three members follow SyncComplete in declaration and take values 18 to 20.
        /// </summary>
        ProcessingExistingFiles,
        UploadingErrorLogs,
        PerformingMaintenance,
    }
}
