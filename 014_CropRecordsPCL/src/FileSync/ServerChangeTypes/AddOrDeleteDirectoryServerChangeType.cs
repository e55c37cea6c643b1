/*
 * Applies server history entries for directories whose operation is Add, Update or Delete to the
 * local records and the disk. For each entry it finds the record for the resolved path, or builds
 * one from a directory already on disk. It then flips the record's deleted state and creates or
 * deletes the directory, renames it, or clears a stale Changed flag. When neither a record nor the
 * directory exists, DirectoryFileSyncFileCreator builds the record from the entry instead. Nothing
 * is saved directly: the method returns rows to write, with any disk-operation rows first, then
 * the touched record, and the history entry, marked no longer new, last whenever it is returned.
 */
using CropRecordsPCL;
using CropRecordsPCL.FileSync;
using CropRecordsPCL.FileSync.ProcessServerChanges;
using CropRecordsPCL.Models;
using CropRecordsPCL.Models.FileSync;
using CropRecordsPCL.Timing;
using Microsoft.Extensions.Logging;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

namespace CropRecordsPCL.FileSync.ServerChangeTypes
{
    public class AddOrDeleteDirectoryServerChangeType : ServerChangeType
    {
        readonly ILogger<AddOrDeleteDirectoryServerChangeType> logger;
        readonly DirectoryFileSyncFileCreator directoryFileSyncFileCreator;
        readonly ICRIO crIO;
        readonly FileSyncDirectoryChecker fileSyncDirectoryChecker;
        readonly IFileSyncFile_Manager fileSyncFileManager;
        readonly IFileSyncFileRepository fileSyncFileRepository;

        public AddOrDeleteDirectoryServerChangeType(ILogger<AddOrDeleteDirectoryServerChangeType> logger, DirectoryFileSyncFileCreator directoryFileSyncFileCreator, ICRIO crIO, IFileSyncFileRepository fileSyncFileRepository, FileSyncDirectoryChecker fileSyncDirectoryChecker, IFileSyncFile_Manager fileSyncFileManager)
        {
            this.logger = logger;
            this.directoryFileSyncFileCreator = directoryFileSyncFileCreator;
            this.crIO = crIO;
            this.fileSyncFileRepository = fileSyncFileRepository;
            this.fileSyncDirectoryChecker = fileSyncDirectoryChecker;
            this.fileSyncFileManager = fileSyncFileManager;
        }

        /// <summary>
        /// Keeps directory entries with Add, Update or Delete and orders them by path length,
        /// shortest first. A parent's path is shorter than its children's, so walking the list in
        /// order reaches a parent before anything inside it. List.Sort is not stable, so entries of
        /// equal length can come in any order. Subclasses override this to pick other entries or
        /// another order.
        /// </summary>
        public virtual List<IFileSyncTopicHistory> FilterFileSyncTopicHistoriesForThisChangeType(List<IFileSyncTopicHistory> fileSyncTopicHistories)
        {
            List<IFileSyncTopicHistory> retval = fileSyncTopicHistories.Where(fsth => fsth.IsDirectory && (fsth.Operation == "Add" || fsth.Operation == "Update" || fsth.Operation == "Delete")).ToList();

            retval.Sort(delegate (IFileSyncTopicHistory hist1, IFileSyncTopicHistory hist2)
            {
                return (hist1.FilePathApp.Length.CompareTo(hist2.FilePathApp.Length));
            });
            return retval;
        }


        public async Task<List<IBaseRow_FastUpdate3>> ProcessTopicHistoryEntryFast(IFileSyncTopic fileSyncTopic, IFileSyncTopicHistory fileSyncTopicHistory, List<IFileSyncFileFilter> topicFileFilters, FileSyncCache fileSyncCache, CRFileSyncClientOptions fileSyncClientOptions, FileSyncStatusStruct fileSyncStatus)
        {
            // The counter goes up before any check, so entries rejected below are still counted.
            await fileSyncStatus.IncrementCounter("NumberOfDirectoriesUpdated").ConfigureAwait(false);

            List<IBaseRow_FastUpdate3> retval = new List<IBaseRow_FastUpdate3>();

            // Entries that are not Add, Update or Delete directory requests return an empty list,
            // so not even the history entry is written.
            if (!itIsAnAddOrDeleteDirectoryRequest(fileSyncTopicHistory))
            {
                return retval;
            }

            // An entry whose path escapes the topic folder touches no record and no disk. Its
            // history entry is still returned with NewHistory false so that flag gets written.
            if (!pathStaysInsideFolder(fileSyncTopic.FolderPath?.ToString(), fileSyncTopicHistory.FilePathApp?.ToString()))
            {
                logger.LogError("Directory path is outside the topic folder: " + fileSyncTopicHistory.FilePathApp);
                fileSyncTopicHistory.NewHistory = false;
                retval.Add(fileSyncTopicHistory);
                return retval;
            }

            // The lookup key is the absolute form of the topic folder joined to the entry's
            // relative path.
            FilePathApp fullFileName = crIO.Path.GetFullPath(crIO.Path.Combine(fileSyncTopic.FolderPath, fileSyncTopicHistory.FilePathApp));

            bool foundExisting = false;
            TimingAnalyzerTimer timer1 = TimingAnalyzer.Start("FileSyncTopic_Manager.ProcessTopicHistoryEntryFast_Directory FileSyncFileFilter_Manager.FileExcludedFromSync(TopicFileFilters, fileSyncTopicHistory.FilePath)");
            // excludeFromSync is set to false and never changed in this method. As a result,
            // SyncEnabled is always brought to true and the exclusion tests below never skip a
            // disk operation.
            bool excludeFromSync = false;
            timer1.Stop();

            TimingAnalyzerTimer timer2 = TimingAnalyzer.Start("FileSyncTopic_Manager.ProcessTopicHistoryEntryFast_Directory Section2");
            bool fsfSaveRequired = false;
            IFileSyncFile fsf = await fileSyncFileRepository.GetFileSyncFileAsync(fullFileName).ConfigureAwait(false);

            // With no record but the directory present on disk, a record is built from disk with
            // saving delayed, and fsfSaveRequired makes sure it is returned for writing at the
            // end.
            if (fsf == null)
            {
                if (crIO.Directory.Exists(fullFileName))
                {
                    fsf = await directoryFileSyncFileCreator.GetNewFileSyncFileForDirectoryFoundInDirectory(fileSyncTopic, fullFileName, true).ConfigureAwait(false);
                }
                if (fsf != null)
                {
                    fsfSaveRequired = true;
                }
            }

            timer2.Stop();

            TimingAnalyzerTimer timer3 = TimingAnalyzer.Start("FileSyncTopic_Manager.ProcessTopicHistoryEntryFast_Directory Section3");

            if (fsf != null)
            {
                // foundExisting is also true for a record just built from disk, so the creator in
                // Section4 only runs when neither a record nor the directory existed.
                foundExisting = true;

                if (await fileSyncDirectoryChecker.CheckIfDirectoryChanged(fsf, true).ConfigureAwait(false))
                {
                    fsfSaveRequired = true;
                }

                if (fsf.SyncEnabled != !excludeFromSync)
                {
                    fsf.SyncEnabled = !excludeFromSync;
                    fsfSaveRequired = true;
                }

                // Runs when the record's deleted state disagrees with the entry, for example a
                // live record meeting a Delete entry, or a deleted record meeting an Add. The
                // history metadata is copied, but FileName and the path fields are kept. The
                // manager then creates or deletes the directory, and its rows go ahead of the
                // record.
                if (fsf.Deleted != (fileSyncTopicHistory.Operation == "Delete"))
                {
                    fsf.Changed = false;
                    fsf.Conflicted = false;
                    fsf.Deleted = (fileSyncTopicHistory.Operation == "Delete");
                    fsf.Downloaded = false;
                    fsf.FileDateChangedTicks = fileSyncTopicHistory.DateChangedTicks;
                    fsf.FileDateCreatedTicks = fileSyncTopicHistory.DateCreatedTicks;
                    fsf.FileSize = fileSyncTopicHistory.FileSize;
                    fsf.FileSyncTopicHistoryID = fileSyncTopicHistory.FileSyncTopicHistoryID;
                    fsf.SHA1Checksum = fileSyncTopicHistory.SHA1Checksum;
                    fsfSaveRequired = true;

                    // Create the file on the file system
                    if (!excludeFromSync)
                    {
                        CreateDirectoryOrRequestFileResult createDirectoryResult = fileSyncFileManager.CreateOrDeleteDirectory(fsf, fileSyncCache, true, crIO, fileSyncClientOptions);
                        if (createDirectoryResult.FastUpdates.Count > 0)
                        {
                            retval.AddRange(createDirectoryResult.FastUpdates);
                        }
                    }
                }
                else
                if (fsf.FileName != fileSyncTopicHistory.FileName)
                {
                    // Perform Rename (it's assumed that the paths are now the same, but the names are different)
                    FilePathApp oldFsfFilePath = fsf.FilePath;
                    // The old path is held so the directory on disk can be renamed from it after
                    // every path field is rebuilt from the topic folder and the entry.
                    fsf.Changed = false;
                    fsf.Conflicted = false;
                    fsf.Deleted = (fileSyncTopicHistory.Operation == "Delete");
                    fsf.Downloaded = false;
                    fsf.FileDateChangedTicks = fileSyncTopicHistory.DateChangedTicks;
                    fsf.FileDateCreatedTicks = fileSyncTopicHistory.DateCreatedTicks;
                    fsf.FileSize = fileSyncTopicHistory.FileSize;
                    fsf.FileSyncTopicHistoryID = fileSyncTopicHistory.FileSyncTopicHistoryID;
                    fsf.SHA1Checksum = fileSyncTopicHistory.SHA1Checksum;
                    fsf.FileName = fileSyncTopicHistory.FileName;
                    fsf.FilePath = crIO.Path.Combine(fileSyncTopic.FolderPath, fileSyncTopicHistory.FilePathApp);
                    fsf.Folder = crIO.Path.GetDirectoryName(fsf.FilePath);
                    fsf.ParentFolder = crIO.Directory.GetParent(fsf.Folder).FullName;
                    fsf.RelativePath = fileSyncTopicHistory.FilePathApp;
                    fsfSaveRequired = true;

                    // Perform a rename
                    if (!excludeFromSync && !crIO.Directory.CheckForLocks(fsf.FilePath).LocksExist)
                    {
                        // The rename is tried only when no locks exist on the new path. A failure
                        // is logged, and the record keeps its new path and is still returned for
                        // saving.
                        try
                        {
                            crIO.Directory.RenameDirectory(oldFsfFilePath, fsf.FilePath);
                        }
                        catch (Exception e)
                        {
                            logger.LogError("Failed To Rename Directory " + fsf.FilePath + " " + e);
                        }
                    }

                }
                else if (fsf.Changed)
                {
                    // 5/12/2017 - This is a bit of a bugfix. When a file is explcitly edited a second time as we were downloading the results of the first edit, we
                    // mark the file as changed. So we don't want to download it !!YET!!, because it is a mid-step file. However, we still want to mark the file as no longer
                    // changed (when we see it is at the same hash as the topic history entry) so that we can download the final entry.
                    fsf.Changed = false;
                    fsf.Conflicted = false;
                    fsfSaveRequired = true;
                }
            }

            timer3.Stop();

            TimingAnalyzerTimer timer4 = TimingAnalyzer.Start("FileSyncTopic_Manager.ProcessTopicHistoryEntryFast_Directory Section4");

            // If it doesn't already exist, create that record and also the file that goes with it (if we have it)
            if (!foundExisting)
            {
                // We got excludeFromSync somewhere above
                List<IBaseRow_FastUpdate3> iBaseRow_FastUpdate3s = directoryFileSyncFileCreator.CreateFileSyncFileFromFileSyncTopicHistory_Directory(fileSyncTopic, fileSyncTopicHistory, topicFileFilters, fileSyncCache, excludeFromSync, fileSyncClientOptions);
                // The creator returns an empty list when the path escapes the folder; otherwise it
                // returns the new record followed by any disk-operation rows.
                if (iBaseRow_FastUpdate3s.Count > 0)
                {
                    retval.AddRange(iBaseRow_FastUpdate3s);
                }
            }

            timer4.Stop();

            // Save the file once all IO operations are successful
            // This just tells the save not to run if we don't have a file to save
            if (fsf != null && fsfSaveRequired)
            {
                // The record goes after any disk-operation rows gathered above.
                retval.Add(fsf);
            }

            // Save the topic history file    
            fileSyncTopicHistory.NewHistory = false;
            // The history entry is always the last row in the list.
            retval.Add(fileSyncTopicHistory);

            return retval;
        }
        /// <summary>
        /// The same containment check as in DirectoryFileSyncFileCreator: the joined path must
        /// resolve to the folder itself or below it. With folder C:\T, the path a passes, while
        /// ..\b resolves to C:\b and fails.
        /// </summary>
        private static bool pathStaysInsideFolder(string folderPath, string relativePath)
        {
            string baseFull = System.IO.Path.GetFullPath(string.IsNullOrEmpty(folderPath) ? "." : folderPath);
            string full = System.IO.Path.GetFullPath(System.IO.Path.Combine(baseFull, relativePath ?? string.Empty));
            string rel = System.IO.Path.GetRelativePath(baseFull, full);
            if (rel == ".")
            {
                return true;
            }
            return !(rel == ".."
                || rel.StartsWith(".." + System.IO.Path.DirectorySeparatorChar)
                || rel.StartsWith(".." + System.IO.Path.AltDirectorySeparatorChar)
                || System.IO.Path.IsPathRooted(rel));
        }

        /// <summary>
        /// Applies the filter's condition to a single entry, so an entry handed in without
        /// filtering is still checked.
        /// </summary>
        private bool itIsAnAddOrDeleteDirectoryRequest(IFileSyncTopicHistory fileSyncTopicHistory)
        {
            if (fileSyncTopicHistory.Operation != "Add" &&
                fileSyncTopicHistory.Operation != "Update" &&
                fileSyncTopicHistory.Operation != "Delete")
            {
                return false;
            }
            return fileSyncTopicHistory.IsDirectory;
        }
    }
}
