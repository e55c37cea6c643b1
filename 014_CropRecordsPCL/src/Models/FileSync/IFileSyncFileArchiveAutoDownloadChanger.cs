/*
 * Submits a batch change of the archived and auto-download settings for sync files to the server,
 * then applies each history entry the server returns. For each entry it saves a local history row,
 * locates the matching file through its topic folder, and updates that file's flags. It removes
 * the file from disk when auto-download was switched off and the file was not downloaded manually.
 * Two small result classes are declared alongside.
 */
using CropRecordsPCL.FileSync;
using CropRecordsPCL.Sync;
using Scrutor;
using System;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;

namespace CropRecordsPCL.Models.FileSync
{
  /// <summary>
  /// Defaults describe a failure: Success false, DateTime.MinValue as the change date, and an empty
  /// message.
  /// </summary>
  public class CopyFromSourceFilePathResult
  {
    public bool Success { get; set; } = false;
    public DateTime FileDateChanged { get; set; } = DateTime.MinValue;
    public string ErrorMessage { get; set; } = "";
  }

  /// <summary>
  /// FileSyncFile starts null and FastUpdates starts as an empty list.
  /// </summary>
  public class CreateFromFileFoundOnDiskResult
  {
    public IFileSyncFile FileSyncFile;
    public List<IBaseRow_FastUpdate3> FastUpdates = new List<IBaseRow_FastUpdate3>();
  }

  [SRDISingleton]
  public class IFileSyncFileArchiveAutoDownloadChanger
  {
    private IFileSyncArchiveHistoryRepository _IFileSyncArchiveHistoryRepository;
    private IFileSyncTopicRepository _IFileSyncTopicRepository;
    private IFileSyncFileRepository _IFileSyncFileRepository;
    private ICRIO _crio;
    private IFileSyncFile_Manager _IFileSyncFile_Manager;

    public IFileSyncFileArchiveAutoDownloadChanger(IFileSyncArchiveHistoryRepository fileSyncArchiveHistoryRepository, IFileSyncTopicRepository fileSyncTopicRepository, IFileSyncFileRepository fileSyncFileRepository, ICRIO crio, IFileSyncFile_Manager fileSyncFileManager)
    {
      _IFileSyncArchiveHistoryRepository = fileSyncArchiveHistoryRepository;
      _IFileSyncTopicRepository = fileSyncTopicRepository;
      _IFileSyncFileRepository = fileSyncFileRepository;
      _crio = crio;
      _IFileSyncFile_Manager = fileSyncFileManager;
    }

    /// <summary>
    /// An empty fileSyncFiles list produces no requests, so no server call is made. Nothing local
    /// changes unless the server reports success.
    /// </summary>
    public async Task<List<IFileSyncArchiveHistory>> ChangeArchivedAutoDownload(CRFileSyncClient crFileSyncClient, List<IFileSyncFile> fileSyncFiles, bool archived, bool autoDownload, CancellationToken cancellationToken)
    {
      List<IFileSyncArchiveHistory> retval = new List<IFileSyncArchiveHistory>();

      List<FileSyncTopicArchiveChangeRequest_V1> fileSyncTopicArchiveChangeRequests = new List<FileSyncTopicArchiveChangeRequest_V1>();
      // One OpGroup GUID ties together every request made in this call, while each request gets
      // its own change ID and an empty PreviousHistoryID.
      var opGroup = Guid.NewGuid();
      foreach (var fileSyncFile in fileSyncFiles)
      {
        var fileSyncTopicArchiveChangeRequest = new FileSyncTopicArchiveChangeRequest_V1
        {
          Archived = archived,
          AutoDownload = autoDownload,
          FilePath = fileSyncFile.FilePath.ToString(),
          FileSyncTopicArchiveChangeID = Guid.NewGuid(),
          FileSyncTopicID = fileSyncFile.FileSyncTopicID,
          OpGroup = opGroup,
          PreviousHistoryID = Guid.Empty
        };
        fileSyncTopicArchiveChangeRequests.Add(fileSyncTopicArchiveChangeRequest);
      }
      if (fileSyncTopicArchiveChangeRequests.Count > 0)
      {
        var result = await crFileSyncClient.SubmitTopicFileArchiveChanges(fileSyncTopicArchiveChangeRequests, cancellationToken).ConfigureAwait(false);
        if ((result != null) && (result.Success))
        {
          var histories = result.Results;
          foreach (var fileSyncArchiveHistoryResult in histories)
          {
            // Histories are grouped per topic, and each saved row takes its topic ID from the
            // enclosing result.
            foreach (var history in fileSyncArchiveHistoryResult.Histories)
            {
              var fileSyncArchiveHistory = _IFileSyncArchiveHistoryRepository.CreateNew();
              fileSyncArchiveHistory.FileSyncArchiveHistoryID = history.FileSyncArchiveHistoryID;
              fileSyncArchiveHistory.FileSyncTopicID = fileSyncArchiveHistoryResult.FileSyncTopicID;
              fileSyncArchiveHistory.Archived = history.Archived;
              fileSyncArchiveHistory.AutoDownload = history.AutoDownload;
              fileSyncArchiveHistory.OperationTimeStamp = history.OpDate;
              fileSyncArchiveHistory.ContactName = history.By;
              fileSyncArchiveHistory.ContactID = history.ContactID;
              fileSyncArchiveHistory.FilePath = new FilePathApp(history.FilePath);
              fileSyncArchiveHistory.Active = history.Active;
              fileSyncArchiveHistory.PreviousFileSyncArchiveHistoryID = history.PrevID;
              fileSyncArchiveHistory.OpGroup = history.OpGroup;
              // NewHistory copies Active. FastInsertIgnoreMode is set before Save so it applies to
              // this insert.
              fileSyncArchiveHistory.NewHistory = history.Active;
              fileSyncArchiveHistory.FastInsertIgnoreMode = true;
              await fileSyncArchiveHistory.Save().ConfigureAwait(false);
              var fileSyncTopic = await _IFileSyncTopicRepository.GetByID(fileSyncArchiveHistory.FileSyncTopicID).ConfigureAwait(false);

              // The lookup key is the topic folder combined with the history's relative path, then
              // normalised. For example, "C:\T\A" plus "docs\x.pdf" gives "C:\T\A\docs\x.pdf".
              FilePathApp fileFullPath = _crio.Path.GetFullPath(_crio.Path.Combine(new FilePathApp[] { fileSyncTopic.FolderPath, fileSyncArchiveHistory.FilePath }));
              var fileSyncFile = await _IFileSyncFileRepository.GetFileSyncFileAsync(fileFullPath).ConfigureAwait(false);
              if (fileSyncFile != null)
              {
                bool updated = false;
                // Both flags compare the file's old AutoDownload value with the new one, so they
                // must be computed before AutoDownload is overwritten below.
                bool removeFromDisk = (fileSyncFile.AutoDownload == true && fileSyncArchiveHistory.AutoDownload == false);
                bool downloadToDisk = (fileSyncFile.AutoDownload == false && fileSyncArchiveHistory.AutoDownload == true);
                if (fileSyncFile.AutoDownload != fileSyncArchiveHistory.AutoDownload)
                {
                  fileSyncFile.AutoDownload = fileSyncArchiveHistory.AutoDownload;
                  updated = true;
                }
                if (fileSyncFile.Archived != fileSyncArchiveHistory.Archived)
                {
                  fileSyncFile.Archived = fileSyncArchiveHistory.Archived;
                  updated = true;
                }

                // Save runs only when AutoDownload or Archived actually changed.
                if (updated)
                  fileSyncFile.Save();


                // A manually downloaded file keeps its local copy even when auto-download is
                // turned off.
                if ((removeFromDisk == true) && (fileSyncFile.ManualDownload == false))
                {
                  await _IFileSyncFile_Manager.RemoveFromDisk(fileSyncFile, _crio).ConfigureAwait(false);
                }
              }
            }


          }
        }

      }
      return retval;
    }
  }
}
