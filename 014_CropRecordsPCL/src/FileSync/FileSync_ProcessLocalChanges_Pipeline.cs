/*
 * Sends locally changed sync files through a TPL Dataflow pipeline that uploads them to the server
 * in batches and records the outcome in the local database. Files enter a bounded buffer and are
 * grouped 25 at a time. Each group becomes one SubmitTopicFileChanges request. Accepted results
 * turn into rows (updated files and new history records), which are regrouped 50 at a time and
 * written by the fast updater. SetData must run before AddFileSyncFile, since it builds the blocks
 * and stores the shared cancellation token. AddedLastFileSyncFile then completes the input, and
 * Completion reports when the last write has finished.
 */
using CropRecordsPCL.Models.FileSync;
using CropRecordsPCL.ServerConnection;
using CropRecordsPCL.Sync;
using System.Threading;
using System.Threading.Tasks.Dataflow;
using System.Threading.Tasks;
using CropRecordsPCL.Models;
using System.Collections.Generic;
using System.Linq;

namespace CropRecordsPCL.FileSync
{

  [SRDITransient]
  public class FileSync_ProcessLocalChanges_Pipeline
  {
    private IFileSyncTopicHistoryRepository _fileSyncTopicHistoryRepository;
    private IFileSyncDBFastUpdater _fileSyncDBFastUpdater;

    /// <summary>
    /// Kept so that AddFileSyncFile cancels a pending send with the same token the blocks were
    /// built with.
    /// </summary>
    private CancellationTokenSource _cancellationSource;
    /// <summary>
    /// Guid.Empty until SetData stores the group for this run; the lambda in
    /// CreateProcessLocalChangesBlock stamps the same value on every change request.
    /// </summary>
    private System.Guid _fileSyncOpGroup;


    private BufferBlock<IFileSyncFile> _inputBufferBlock;
    private BatchBlock<IFileSyncFile> _inputGroupBatchBlock;
    private TransformManyBlock<IFileSyncFile[], IBaseRow_FastUpdate3> _processLocalChangesBlock;
    private BatchBlock<IBaseRow_FastUpdate3> _batchInsertsBlock;
    private ActionBlock<IBaseRow_FastUpdate3[]> _insertBlock;

    public FileSync_ProcessLocalChanges_Pipeline(IFileSyncTopicHistoryRepository fileSyncTopicHistoryRepository, IFileSyncDBFastUpdater fileSyncDBFastUpdater)
    {
      _fileSyncTopicHistoryRepository = fileSyncTopicHistoryRepository;
      _fileSyncDBFastUpdater = fileSyncDBFastUpdater;
      _fileSyncOpGroup = System.Guid.Empty;
    }

    /// <summary>
    /// Must be called before any file is added; it builds and links a fresh set of blocks each
    /// time.
    /// </summary>
    public void SetData(CRFileSyncClient fileSyncClient, CancellationTokenSource cancellationSource, System.Guid fileSyncOpGroup)
    {
      _cancellationSource = cancellationSource;
      _fileSyncOpGroup = fileSyncOpGroup;

      SetupPipeline(fileSyncClient, cancellationSource, fileSyncOpGroup);
    }

    private void SetupPipeline(CRFileSyncClient fileSyncClient, CancellationTokenSource cancellationSource, System.Guid fileSyncOpGroup)
    {
      CreatePipelineBlocks(fileSyncClient, cancellationSource, fileSyncOpGroup);
      LinkPipelineBlocks();
    }

    private void CreatePipelineBlocks(CRFileSyncClient fileSyncClient, CancellationTokenSource cancellationSource, System.Guid fileSyncOpGroup)
    {
      CreateInputBufferBlock(cancellationSource);
      CreateInputGroupBatchBlock(cancellationSource);
      CreateProcessLocalChangesBlock(fileSyncClient, cancellationSource, fileSyncOpGroup);
      CreateBatchInsertsBlock(cancellationSource);
      CreateInsertBlock(cancellationSource);
    }

    private void CreateInputBufferBlock(CancellationTokenSource cancellationSource)
    {
      var inputBufferBlockOptions = new DataflowBlockOptions
      {
        CancellationToken = cancellationSource.Token,
        BoundedCapacity = 50
      };

      _inputBufferBlock = new BufferBlock<IFileSyncFile>(inputBufferBlockOptions);
    }

    private void CreateInputGroupBatchBlock(CancellationTokenSource cancellationSource)
    {
      var inputGroupBatchOptions = new GroupingDataflowBlockOptions
      {
        CancellationToken = cancellationSource.Token
      };

      // Emits a group each time 25 files arrive; on completion, any remaining files, fewer than
      // 25, go out as a final smaller group.
      _inputGroupBatchBlock = new BatchBlock<IFileSyncFile>(25, inputGroupBatchOptions);
    }

    private void CreateProcessLocalChangesBlock(CRFileSyncClient fileSyncClient, CancellationTokenSource cancellationSource, System.Guid fileSyncOpGroup)
    {
      // One worker and room for one group mean groups are submitted strictly one after another, in
      // the order they were formed.
      var processLocalChangesBlockOptions = new ExecutionDataflowBlockOptions
      {
        MaxDegreeOfParallelism = 1,
        BoundedCapacity = 1,
        CancellationToken = cancellationSource.Token
      };

      _processLocalChangesBlock = new TransformManyBlock<IFileSyncFile[], IBaseRow_FastUpdate3>(async fileSyncFiles =>
      {
        // One request per file; each request keeps a reference to its file so results can be
        // applied back to it.
        List<FileSyncTopicChangeRequest_V1> changes = new List<FileSyncTopicChangeRequest_V1>();
        foreach (IFileSyncFile fileSyncFile in fileSyncFiles)
        {
          FileSyncTopicChangeRequest_V1 change = new FileSyncTopicChangeRequest_V1
          {
            DateChanged = fileSyncFile.FileDateChangedTicks,
            DateCreated = fileSyncFile.FileDateCreatedTicks,
            Delete = fileSyncFile.Deleted,
            FileName = fileSyncFile.FileName,
            FilePath = fileSyncFile.RelativePath.ToString(),
            FileSize = fileSyncFile.FileSize,
            FileSyncTopicID = fileSyncFile.FileSyncTopicID,
            SHA1Checksum = fileSyncFile.SHA1Checksum,
            fileSyncFile = fileSyncFile,
            PreviousHistoryID = fileSyncFile.FileSyncTopicHistoryID,
            OpGroup = fileSyncOpGroup,
            IsDirectory = fileSyncFile.IsDirectory,
            OpDiagnostics = fileSyncFile.OpDiagnostics,
          };
          changes.Add(change);
        }
        // One network call per group of up to 25 files, observing the shared token.
        SubmitTopicChangesResultDTO submitTopicChangesResultDTO = await fileSyncClient.SubmitTopicFileChanges(changes, cancellationSource.Token).ConfigureAwait(false);
        
        // Any reported error drops the whole group: no rows are emitted, so no file in it has its
        // Changed flag cleared and no history is stored.
        if (submitTopicChangesResultDTO.Errors)
          return new List<IBaseRow_FastUpdate3>().ToArray();
        // TransformManyBlock sends each returned row downstream as its own message, for the 50-row
        // batch block to regroup.
        return (await ProcessFileSyncSubmitTopicChangesResults(submitTopicChangesResultDTO, changes).ConfigureAwait(false)).ToArray();
      }, processLocalChangesBlockOptions);
    }
    private async Task<List<IBaseRow_FastUpdate3>> ProcessFileSyncSubmitTopicChangesResults(SubmitTopicChangesResultDTO result, List<FileSyncTopicChangeRequest_V1> Changes)
    {
      List<IBaseRow_FastUpdate3> retval = new List<IBaseRow_FastUpdate3>();

      foreach (var crr in result.Results)
      {
        await ProcessSingleFileSyncSubmitTopicChangeResult(Changes, crr, retval).ConfigureAwait(false);
      }

      return retval;
    }
    private async Task ProcessSingleFileSyncSubmitTopicChangeResult(List<FileSyncTopicChangeRequest_V1> changes, FileSyncTopicChangeResult_V1 crr, List<IBaseRow_FastUpdate3> retval)
    {
      // Only results that succeeded, or that the server marked as not requiring a change, are
      // applied; the files of other results are left as they were.
      if (!crr.Success && !crr.ChangeNotRequired)
        return;
      
      // Results are matched to requests by FileSyncTopicChangeID; a result with no matching
      // request in this group is ignored.
      FileSyncTopicChangeRequest_V1 changerequest = changes.FirstOrDefault(t => t.FileSyncTopicChangeID == crr.FileSyncTopicChangeID);
      if (changerequest == null)
        return;

      // delaySaving true returns the updated file as a row for the batched insert instead of
      // saving it here.
      List<IBaseRow_FastUpdate3> fastTableUpdates = await ChangeSubmittedSuccessfully(changerequest.fileSyncFile, crr.FileSyncTopicHistoryID, delaySaving: true).ConfigureAwait(false);
      if (fastTableUpdates.Count > 0)
      {
        retval.AddRange(fastTableUpdates);
      }

      // Every history entry returned for the change is offered for storage, even when the file
      // itself produced no row.
      foreach (FileSyncTopicHistoryFileEntry_V1 entry in crr.Histories)
      {
        await SaveFileSyncTopicHistoryFileEntry(crr, retval, entry, changerequest).ConfigureAwait(false);
      }
    }

    private async Task SaveFileSyncTopicHistoryFileEntry(FileSyncTopicChangeResult_V1 crr, List<IBaseRow_FastUpdate3> retval, FileSyncTopicHistoryFileEntry_V1 entry, FileSyncTopicChangeRequest_V1 changerequest)
    {
      // Only a history not yet in the local database is filled from the entry and queued, so
      // stored entries are never overwritten.
      IFileSyncTopicHistory history = await _fileSyncTopicHistoryRepository.GetByID(entry.FileSyncTopicHistoryID).ConfigureAwait(false);
      if (!history.ExistsInDatabase)
      {
        history.FileSyncTopicHistoryID = entry.FileSyncTopicHistoryID;
        history.FileSyncTopicID = changerequest.FileSyncTopicID;
        history.Operation = entry.Op;
        history.OpTimeStamp = entry.OpDate;
        history.OpGroup = entry.OpGroup;
        history.ContactName = entry.By;
        history.ContactID = entry.ContactID;
        history.FileName = entry.FileName;
        history.FilePathApp = new FilePathApp(entry.Path);
        history.SHA1Checksum = entry.SHA1;
        history.Active = entry.Active;
        history.DateChangedTicks = entry.DateChanged;
        history.DateCreatedTicks = entry.DateCreated;
        history.PreviousFileSyncTopicHistoryID = entry.PrevID;
        history.FileSize = entry.FileSize;
        // True only for an active entry other than the one this change produced: if the result's
        // history ID is A, an active entry B is new, while entry A or any inactive entry is not.
        history.NewHistory = entry.Active && crr.FileSyncTopicHistoryID != entry.FileSyncTopicHistoryID;
        history.IsDirectory = entry.IsDirectory;
        retval.Add(history);
      }
    }

    private void CreateBatchInsertsBlock(CancellationTokenSource cancellationSource)
    {
      var batchInsertsBlockOptions = new GroupingDataflowBlockOptions
      {
        CancellationToken = cancellationSource.Token
      };

      // Groups rows 50 at a time; completion flushes a smaller remainder so the last rows still
      // reach the insert block.
      _batchInsertsBlock = new BatchBlock<IBaseRow_FastUpdate3>(50, batchInsertsBlockOptions);
    }

    private void CreateInsertBlock(CancellationTokenSource cancellationSource)
    {
      // One writer with room for one batch, so database writes never overlap and run in arrival
      // order.
      var insertBlockOptions = new ExecutionDataflowBlockOptions
      {
        MaxDegreeOfParallelism = 1,
        BoundedCapacity = 1,
        CancellationToken = cancellationSource.Token
      };

      _insertBlock = new ActionBlock<IBaseRow_FastUpdate3[]>(async fastUpdates =>
      {
        // An exception here faults the insert block and therefore the task returned by Completion.
        await _fileSyncDBFastUpdater.FileSyncDBUpdateFastAsync(fastUpdates.ToList()).ConfigureAwait(false);
        return;
      }, insertBlockOptions);
    }

    private void LinkPipelineBlocks()
    {
      // Completion propagates on every link, so completing the input buffer, or a fault, flows
      // down to the insert block that Completion waits on.
      var inputGroupBatchLinkOptions = new DataflowLinkOptions { PropagateCompletion = true };
      var processLocalChangesLinkOptions = new DataflowLinkOptions { PropagateCompletion = true };
      var batchInsertsLinkOptions = new DataflowLinkOptions { PropagateCompletion = true };
      var insertLinkOptions = new DataflowLinkOptions { PropagateCompletion = true };

      _inputBufferBlock.LinkTo(_inputGroupBatchBlock, inputGroupBatchLinkOptions);
      _inputGroupBatchBlock.LinkTo(_processLocalChangesBlock, processLocalChangesLinkOptions);
      _processLocalChangesBlock.LinkTo(_batchInsertsBlock, batchInsertsLinkOptions);
      _batchInsertsBlock.LinkTo(_insertBlock, insertLinkOptions);
    }

    public async Task AddFileSyncFile(IFileSyncFile fileSyncFile)
    {
      await _inputBufferBlock.SendAsync(fileSyncFile, _cancellationSource.Token).ConfigureAwait(false);
    }

    public void AddedLastFileSyncFile()
    {
      // Required after the last file; without it the final partial batches are never flushed and
      // Completion never finishes.
      _inputBufferBlock.Complete();
    }

    public Task Completion()
    {
      return _insertBlock.Completion;
    }

    /// <summary>
    /// Returns nothing for a file not flagged Changed, and nothing for a deleted file, which is
    /// deleted at once rather than batched; otherwise it clears Changed and stores the new history
    /// ID before queueing or saving the file.
    /// </summary>
    private async Task<List<IBaseRow_FastUpdate3>> ChangeSubmittedSuccessfully(IFileSyncFile fileSyncFile, System.Guid fileSyncTopicHistoryID, bool delaySaving)
    {
      List<IBaseRow_FastUpdate3> retval = new List<IBaseRow_FastUpdate3>();
      if (!fileSyncFile.Changed)
        return retval;
      if (fileSyncFile.Deleted)
        return await FileWasDeletedSoDeleteTheFileSyncFile(fileSyncFile).ConfigureAwait(false);

      fileSyncFile.Changed = false;
      fileSyncFile.FileSyncTopicHistoryID = fileSyncTopicHistoryID;

      if (delaySaving)
      {
        retval.Add(fileSyncFile);
      }
      else
      {
        await fileSyncFile.SaveAsync().ConfigureAwait(false);
      }

      return retval;
    }

    private async Task<List<IBaseRow_FastUpdate3>> FileWasDeletedSoDeleteTheFileSyncFile(IFileSyncFile fileSyncFile)
    {
      await fileSyncFile.Delete().ConfigureAwait(false);
      return new List<IBaseRow_FastUpdate3>();
    }
  }
}
