/*
 * Checks one file found on disk against its sync record. It first updates the status with the
 * path, a checked-file count and the byte total, then uses the topic's filters to decide whether
 * the file takes part in sync. An included file is looked up by full path. An existing record is
 * handed to the file manager's change check, and a missing one to its create-from-disk routine;
 * both return rows to write later. Errors are logged, and the caller gets whatever rows were
 * gathered so far.
 */
using CropRecordsPCL.Models;
using CropRecordsPCL.Models.FileSync;
using CropRecordsPCL.Timing;
using Microsoft.Extensions.Logging;

namespace CropRecordsPCL.FileSync;

[SRDISingleton]
public class FileSync_GetLocalChanges_LocalFileChecker {
    private readonly ICRIO ceh;
    private readonly IFileSyncFileRepository cei;
    private readonly CRFileSyncClientOptions cej;
    private readonly ILogger<FileSync_GetLocalChanges_LocalFileChecker> cek;
    private readonly IFileSyncFile_Manager cem;

    public FileSync_GetLocalChanges_LocalFileChecker(ICRIO crio, IFileSyncFileRepository fileSyncFileRepository,
        CRFileSyncClientOptions crFileSyncClientOptions,
        ILogger<FileSync_GetLocalChanges_LocalFileChecker> logger, IFileSyncFile_Manager fileSyncFileManager) {
        ceh = crio;
        cei = fileSyncFileRepository;
        cej = crFileSyncClientOptions;
        cek = logger;
        cem = fileSyncFileManager;
    }

    public async Task<List<IBaseRow_FastUpdate3>> CheckLocalFile(
        FileSync_GetLocalChanges_Pipeline_Diagnostics pipelineDiagnostics, IFileSyncTopic fileSyncTopic,
        ICRFileInfo fileInfo,
        List<IFileSyncFileFilter> topicFileFilters, FileSyncStatusStruct fileSyncStatus, FileSyncCache fileSyncCache,
        bool DelaySaving) {
        await pipelineDiagnostics.IncrementCheckLocalFileCount().ConfigureAwait(false);
        var checkLocalFileRequestID = Guid.NewGuid();

        await pipelineDiagnostics.AddEntry(checkLocalFileRequestID,
            $"checkLocalFile - fileSyncTopicID={fileSyncTopic.FileSyncTopicID}, fileInfo.FullName={fileInfo.FullName}").ConfigureAwait(false);
        List<IBaseRow_FastUpdate3> retval = new();
        try {
            // The status is updated before the filter test, so excluded files still count as
            // checked and their bytes are still added.
            await fileSyncStatus.SetLastFileCrawled(fileInfo.FullName.ToString()).ConfigureAwait(false);
            await fileSyncStatus.IncrementCounter("NumberOfFilesChecked").ConfigureAwait(false);
            await fileSyncStatus.AddToCounter("TotalBytesChecked", fileInfo.Length).ConfigureAwait(false);


            // Starts as excluded, so a file whose path does not begin with the topic folder is
            // skipped without filter checks or a record lookup.
            bool
                ExcludeFromSync = true;
            FilePathApp FullFilePath = fileInfo.FullName;
            var
                relativePath = new FilePathApp("");

            var timer9a =
                   TimingAnalyzer.Start(
                       "FileSync_GetLocalChangesPipeline.FileSync_GetLocalChanges_Pipeline CheckLocalFile section 9a ");
            {
                // The prefix test ignores case and needs a match at position 0. For FolderPath
                // C:\Sync and the file c:\sync\Docs\a.txt, relativePath becomes \Docs\a.txt, and
                // the filters see Docs\a.txt after leading slashes are trimmed.
                if (FullFilePath.ToString().IndexOf(fileSyncTopic.FolderPath.ToString(),
                        StringComparison.OrdinalIgnoreCase) == 0) {
                    //gets the path after the sync directory
                    relativePath = new
                        FilePathApp(FullFilePath.ToString().Substring(
                            fileSyncTopic.FolderPath.Length))
                        ;
                    ExcludeFromSync =
                        IFileSyncFileFilter_Manager.FileExcludedFromSync(topicFileFilters,
                            new FilePathApp(relativePath.ToString().TrimStart('\\', '/')));
                }

                // With the extra trace option on, the decision is written to diagnostics, and for
                // an excluded file each topic filter's id, enabled state and type is listed too.
                if (cej.TraceProcessLocalChanges2)
                {
                    await pipelineDiagnostics.AddEntry(Guid.NewGuid(), $"checkLocalFile 9a - fileSyncTopicID={fileSyncTopic.FileSyncTopicID}, FullFilePath={FullFilePath}, " +
                                              $"fileSyncTopic.FolderPath={fileSyncTopic.FolderPath}, ExcludeFromSync={ExcludeFromSync}, relativePath={relativePath},topicFileFilters.Count={topicFileFilters.Count}").ConfigureAwait(false);

                    if (ExcludeFromSync)
                    {
                        foreach (var filter in topicFileFilters)
                        {
                            await pipelineDiagnostics.AddEntry(Guid.NewGuid(), $"checkLocalFile 9a - Filter - FileSyncFileFilterID={filter.FileSyncFileFilterID}, Enabled={filter.Enabled}, filter.FilterType={filter.FilterType} ").ConfigureAwait(false);
                        }
                    }
                }
            }
            timer9a.Stop();
            if (!ExcludeFromSync) {
                var timer9d =
                    TimingAnalyzer.Start(
                        "FileSync_GetLocalChangesPipeline.FileSync_GetLocalChanges_Pipeline CheckLocalFile  fileSyncFileRepository.GetFileSyncFile(fileInfo.FullName) section 9d ");
                var fileSyncFile =
                    cei.GetFileSyncFile(
                        fileInfo.FullName);

                timer9d.Stop();


                if (fileSyncFile != null) {
                    List<IBaseRow_FastUpdate3> temp =
                        await cem.CheckIfChanged(fileSyncFile, fileSyncTopic, ceh, fileInfo, fileSyncStatus, fileSyncCache, DelaySaving, cej)
                            .ConfigureAwait(false);
                    // Any rows the change check returns are appended, and an empty result adds
                    // nothing.
                    if (temp.Count > 0)
                        retval.AddRange(temp);
                }
                else {
                    // Creation has its own catch, so a failure here is logged with a distinct
                    // message and the file contributes no rows.
                    try {
                        CreateFromFileFoundOnDiskResult output =
                            await cem.CreateFromFileFoundOnDisk(fileSyncTopic, ceh, fileInfo, fileSyncStatus, cei, fileSyncCache,
                                DelaySaving, cej).ConfigureAwait(false);
                        fileSyncFile = output.FileSyncFile;
                        if (output.FastUpdates.Count > 0)
                            retval.AddRange(output.FastUpdates);
                    }
                    catch (Exception e) {
                        cek?.LogError($"FileSync_GetLocalChanges_Pipeline.cs - CheckLocalFile Error:{e}");
                    }
                }
            }
        }
        catch (Exception e) {
            cek?.LogError($"Error55443:{e}");
        }

        // Reached after either catch, so this check's diagnostics entry is cleared even on error.
        await pipelineDiagnostics.RemoveEntry(checkLocalFileRequestID).ConfigureAwait(false);
        return retval;
    }
}
