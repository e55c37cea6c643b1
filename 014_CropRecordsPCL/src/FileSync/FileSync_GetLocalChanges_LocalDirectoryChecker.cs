/*
 * Records a locally found directory as a sync record, looked up by the directory's full path. A
 * deleted record is revived. A live record whose stored name differs from the directory's name has
 * its name and path fields rewritten. A missing record is created from the directory's timestamps,
 * with archive flags taken from the most recent archive history. Changes go back to the caller in
 * a list when saving is delayed, or are saved at once, leaving the list empty. Errors are logged
 * and swallowed.
 */
using CropRecordsPCL.Helper;
using CropRecordsPCL.Models;
using CropRecordsPCL.Models.FileSync;
using CropRecordsPCL.Timing;
using Microsoft.Extensions.Logging;

namespace CropRecordsPCL.FileSync;

[SRDISingleton]
public class FileSync_GetLocalChanges_LocalDirectoryChecker {
    private readonly ICRIO ced;
    private readonly IFileSyncFileRepository cee;
    private readonly IFileSyncArchiveHistoryRepository cef;
    private readonly ILogger<FileSync_GetLocalChanges_LocalDirectoryChecker> ceg;


    public FileSync_GetLocalChanges_LocalDirectoryChecker(ICRIO crIO,
        IFileSyncFileRepository fileSyncFileRepository,
        IFileSyncArchiveHistoryRepository fileSyncArchiveHistoryRepository,
        ILogger<FileSync_GetLocalChanges_LocalDirectoryChecker> logger) {
        ced = crIO;
        cee = fileSyncFileRepository;
        cef = fileSyncArchiveHistoryRepository;
        ceg = logger;
    }

    /// <summary>
    /// Returns the rows to be written later; with delaySaving false, each record is saved here and
    /// the list comes back empty. The diagnostics entry is removed after the try, so it is cleared
    /// even when the lookup or update throws.
    /// </summary>
    public async Task<List<IBaseRow_FastUpdate3>> CheckLocalDirectory(
        FileSync_GetLocalChanges_Pipeline_Diagnostics pipelineDiagnostics, IFileSyncTopic fileSyncTopic,
        ICRDirectoryInfo directoryInfo,
        FileSyncStatusStruct fileSyncStatus, bool delaySaving) {
        await pipelineDiagnostics.IncrementCheckLocalDirectoryCount().ConfigureAwait(false);
        var checkLocalDirectoryRequestID = Guid.NewGuid();

        await pipelineDiagnostics.AddEntry(checkLocalDirectoryRequestID,
            $"checkLocalDirectory - fileSyncTopicID={fileSyncTopic.FileSyncTopicID}, directoryInfo.FullName={directoryInfo.FullName}").ConfigureAwait(false);
        List<IBaseRow_FastUpdate3> retval = new();
        try {
            var timer9d =
                TimingAnalyzer.Start(
                    "FileSync_GetLocalChangesPipeline.FileSync_GetLocalChanges_Pipeline CheckLocalDirectory  fileSyncFileRepository.GetFileSyncFile(fileInfo.FullName) section 9d2 ");
            // A path with no stored record goes to the create branch.
            var fileSyncFile = cee.GetFileSyncFile(directoryInfo.FullName);
            timer9d.Stop();

            if (fileSyncFile != null)
                AnExistingFileSyncFileWasFoundSoCompareIt(fileSyncTopic, directoryInfo, delaySaving, fileSyncFile,
                    retval);
            else
                await NewDirectoryWasFoundSoCreateAFileSyncFileForIt(fileSyncTopic, directoryInfo, fileSyncStatus,
                    delaySaving, retval);
        }
        catch (Exception e) {
            ceg?.LogError($"Error55444:{e}");
        }

        await pipelineDiagnostics.RemoveEntry(checkLocalDirectoryRequestID).ConfigureAwait(false);
        return retval;
    }

    private void AnExistingFileSyncFileWasFoundSoCompareIt(IFileSyncTopic fileSyncTopic,
        ICRDirectoryInfo directoryInfo, bool delaySaving, IFileSyncFile filesyncfile,
        List<IBaseRow_FastUpdate3> retval) {
        // A deleted record is only revived; its name is not compared in the same pass.
        if (filesyncfile.Deleted)
            UnDeleteExistingFileSyncFile(delaySaving, filesyncfile, retval);
        else
            CheckIfCaseChangedOnFileSyncFile(fileSyncTopic, directoryInfo, delaySaving, filesyncfile, retval);
    }

    private void CheckIfCaseChangedOnFileSyncFile(IFileSyncTopic fileSyncTopic, ICRDirectoryInfo directoryInfo,
        bool delaySaving, IFileSyncFile filesyncfile, List<IBaseRow_FastUpdate3> retval) {
        // Runs whenever the stored name and the directory's current name are not equal; when they
        // match, nothing is changed or returned.
        if (filesyncfile.FileName != directoryInfo.Name) {
            filesyncfile.Changed = true;
            filesyncfile.FileName = directoryInfo.Name;
            filesyncfile.FilePath = directoryInfo.FullName;
            filesyncfile.ParentFolder = ced.Directory.GetParent(filesyncfile.Folder).FullName;
            filesyncfile.Folder = ced.Path.GetDirectoryName(filesyncfile.FilePath);
            filesyncfile.RelativePath = FilePaths_Helper.GetRelativePath(filesyncfile.FilePath, fileSyncTopic.FolderPath);
            filesyncfile.Replacing = false;

            filesyncfile.AddLineToOpDiagnostics("Trace1011:CheckLocalDirectory - Existing FileSyncFile Found - Directory Case Changed");

            if (delaySaving)
                retval.Add(filesyncfile);
            else
                filesyncfile.Save();
        }
    }

    private static void UnDeleteExistingFileSyncFile(bool delaySaving, IFileSyncFile filesyncfile,
        List<IBaseRow_FastUpdate3> retval) {
        // Only Changed and Deleted are touched, so paths and timestamps keep their stored values.
        filesyncfile.Changed = true;
        filesyncfile.Deleted = false;

        filesyncfile.AddLineToOpDiagnostics("Trace1010:CheckLocalDirectory - Existing FileSyncFileFound - Directory Recreated");

        if (delaySaving)
            retval.Add(filesyncfile);
        else
            filesyncfile.Save();
    }

    private async Task NewDirectoryWasFoundSoCreateAFileSyncFileForIt(IFileSyncTopic fileSyncTopic,
        ICRDirectoryInfo directoryInfo, FileSyncStatusStruct fileSyncStatus, bool delaySaving,
        List<IBaseRow_FastUpdate3> retval) {
        var filesyncfile = cee.CreateNew();
        // A new directory record is marked changed, downloaded, sync-enabled and not deleted, with
        // FileSize 0 and an empty checksum. Its changed and created ticks come from the
        // directory's UTC write and creation times.
        filesyncfile.Changed = true;
        filesyncfile.Conflicted = false;
        filesyncfile.Deleted = false;
        filesyncfile.Downloaded = true;
        filesyncfile.FileDateChangedTicks = directoryInfo.LastWriteTimeUtc.Ticks;
        // The local changed ticks start out equal to the changed ticks.
        filesyncfile.FileDateChangedTicksLocal = filesyncfile.FileDateChangedTicks;
        filesyncfile.FileDateCreatedTicks = directoryInfo.CreationTimeUtc.Ticks;
        filesyncfile.FileName = directoryInfo.Name;
        filesyncfile.FilePath = directoryInfo.FullName;
        filesyncfile.FileSize = 0;
        filesyncfile.FileSyncTopicID = fileSyncTopic.FileSyncTopicID;
        filesyncfile.Folder = ced.Path.GetDirectoryName(filesyncfile.FilePath);
        filesyncfile.FolderMoveID = Guid.Empty;
        filesyncfile.IsDirectory = true;
        // Only the topic's root folder itself is locked: for a topic at C:\Sync, the directory
        // C:\Sync gets true and C:\Sync\Docs gets false.
        filesyncfile.LockDirectory = fileSyncTopic.FolderPath == filesyncfile.FilePath;
        filesyncfile.Obsolete = false;
        // ParentFolder is taken from Folder, not from the directory itself: for
        // C:\Sync\Docs\Fields, Folder is C:\Sync\Docs and ParentFolder is C:\Sync.
        filesyncfile.ParentFolder = ced.Directory.GetParent(filesyncfile.Folder).FullName;
        filesyncfile.RelativePath = FilePaths_Helper.GetRelativePath(filesyncfile.FilePath, fileSyncTopic.FolderPath);
        filesyncfile.SHA1Checksum = "";
        filesyncfile.SyncEnabled = true;
        filesyncfile.Replacing = false;

        filesyncfile.AddLineToOpDiagnostics("Trace1012: CheckLocalDirectory - No Existing FileSyncFile Found");

        // The new record is passed to the lookup with its topic and path fields already set.
        var archiveHistoryRecord =
            await cef.GetMostRecentFileSyncArchiveHistory(fileSyncTopic, filesyncfile).ConfigureAwait(false);
        // Without any history the directory is not archived and auto-downloads; with history, both
        // flags are copied from that record.
        filesyncfile.Archived = archiveHistoryRecord != null ? archiveHistoryRecord.Archived : false;
        filesyncfile.AutoDownload = archiveHistoryRecord != null ? archiveHistoryRecord.AutoDownload : true;

        if (delaySaving)
            retval.Add(filesyncfile);
        else
            filesyncfile.Save();
        // Only new directories count toward NumberOfFilesChanged, whether saved here or delayed;
        // revived or renamed ones do not.
        await fileSyncStatus.IncrementCounter("NumberOfFilesChanged").ConfigureAwait(false);
    }
}
