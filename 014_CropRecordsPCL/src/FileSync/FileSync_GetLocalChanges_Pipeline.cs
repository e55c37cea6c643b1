/*
 * Builds a TPL Dataflow chain that turns sync topics into rows to store. Topics pass through a
 * bounded input buffer to a topic block, which is handed a check-request buffer. A single-worker
 * transform turns each request into zero or more rows, which are grouped in fifties and passed to
 * an insert block. Every block shares one cancellation token, so cancelling the source stops all
 * stages. Callers run SetupPipeline first, feed topics with AddFileSyncTopic, call
 * AddedLastFileSyncTopic once, then await Completion.
 */
using CropRecordsCore;
using CropRecordsPCL.Models.FileSync;
using Microsoft.Extensions.Configuration;
using Microsoft.Extensions.Logging;
using Microsoft.Extensions.Primitives;
using NodaTime;
using System;
using System.Collections.Concurrent;
using System.Threading;
using System.Threading.Tasks;
using System.Threading.Tasks.Dataflow;
using CropRecordsPCL.Models;

namespace CropRecordsPCL.FileSync
{
    [SRDISingleton]
    public class FileSync_GetLocalChanges_Pipeline
    {
        FileSync_GetLocalChanges_InsertBlock_Factory _insertBlockFactory;
        FIleSync_GetLocalChanges_ProcessRequestsTransformBlockFactory _processRequestsTransformBlockFactory;
        FileSync_GetLocalChanges_ProcessTopicsBlockFactory _processTopicsBlockFactory;

        /// <summary>
        /// AddFileSyncTopic passes this source's token to SendAsync. It is null until SetupPipeline
        /// runs, as are the blocks, so adding a topic before setup fails.
        /// </summary>
        CancellationTokenSource _cancellationSource = null;

        /// <summary>
        /// Internal so the diagnostics class can read each stage's queue counts.
        /// </summary>
        internal BufferBlock<IFileSyncTopic> _inputBuffer;
        internal ActionBlock<IFileSyncTopic> _processTopicsBlock;
        internal BufferBlock<FileSync_GetLocalChanges_CheckRequest> _checkRequestsBufferBlock;
        internal TransformManyBlock<FileSync_GetLocalChanges_CheckRequest,IBaseRow_FastUpdate3> _processRequestsTransformBlock;
        internal BatchBlock<IBaseRow_FastUpdate3> _batchInsertsBlock;
        internal ActionBlock<IBaseRow_FastUpdate3[]> _insertBlock;
        private readonly CRFileSyncClientOptions _fileSyncClientOptions;

        public FileSync_GetLocalChanges_Pipeline(FileSync_GetLocalChanges_InsertBlock_Factory insertBlockFactory,
            FIleSync_GetLocalChanges_ProcessRequestsTransformBlockFactory processRequestsTransformBlockFactory,
            FileSync_GetLocalChanges_ProcessTopicsBlockFactory processTopicsBlockFactory)
        {
            _insertBlockFactory = insertBlockFactory;
            _processRequestsTransformBlockFactory = processRequestsTransformBlockFactory;
            _processTopicsBlockFactory = processTopicsBlockFactory;
        }

        /// <summary>
        /// The diagnostics object is registered first, which also resets its counters, and then the
        /// blocks are built and linked. A second call replaces every block with new ones.
        /// </summary>
        public void SetupPipeline(CancellationTokenSource cancellationSource, 
            FileSyncCrawlerConfig crawlerConfig,
            FileSyncStatusStruct fileSyncStatus, 
            FileSyncCache fileSyncCache,
            FileSync_GetLocalChanges_Pipeline_Diagnostics pipelineDiagnostics)
        {
            _cancellationSource = cancellationSource;
            pipelineDiagnostics.SetPipeline(this);

            
            CreateTheIndividualBlocks(cancellationSource,crawlerConfig, fileSyncStatus, fileSyncCache,pipelineDiagnostics);

            LinkTheBlocksTogether();
        }

        private void CreateTheIndividualBlocks(CancellationTokenSource cancellationSource, 
            FileSyncCrawlerConfig crawlerConfig, 
            FileSyncStatusStruct fileSyncStatus, 
            FileSyncCache fileSyncCache, 
            FileSync_GetLocalChanges_Pipeline_Diagnostics pipelineDiagnostics)
        {
            // The check-request buffer is passed to the topic block's factory, so both buffers
            // must exist before that block is created.
            _inputBuffer = CreateInputBuffer(cancellationSource);

            _checkRequestsBufferBlock = CreateCheckRequestsBufferBlock(cancellationSource);

            _processTopicsBlock = _processTopicsBlockFactory.CreateProcessTopicsBlock(cancellationSource,crawlerConfig,pipelineDiagnostics , _checkRequestsBufferBlock);
            _processRequestsTransformBlock = _processRequestsTransformBlockFactory.CreateProcessRequestsTransformBlock(cancellationSource, fileSyncStatus, fileSyncCache, pipelineDiagnostics);
            _batchInsertsBlock = CreateBatchInsertsBlock(cancellationSource);
            _insertBlock = _insertBlockFactory.CreateInsertBlock(cancellationSource, pipelineDiagnostics);
        }

        private void LinkTheBlocksTogether()
        {
            LinkInputBufferToProcessTopicsBlock();
            WhenProcessTopicsBlockCompletesSetCheckRequestsBufferBlockToComplete();
            LinkCheckRequestsBufferBlockToProcessRequestsTransformBlock();
            LinkProcessRequestsTransformBlockToBatchInsertsBlock();
            LinkBatchInsertsBlockToInsertBlock();
        }

        private void LinkInputBufferToProcessTopicsBlock()
        {
            // PropagateCompletion carries the Complete call from AddedLastFileSyncTopic into the
            // topic block once the buffer has emptied.
            _inputBuffer.LinkTo(_processTopicsBlock, new DataflowLinkOptions { PropagateCompletion = true });
        }

        private void WhenProcessTopicsBlockCompletesSetCheckRequestsBufferBlockToComplete()
        {
            // An ActionBlock has no output to link, so PropagateCompletion cannot reach the
            // check-request buffer. This continuation calls Complete on the buffer once the topic
            // block ends, whether it finished, faulted or was cancelled. Without it, that buffer
            // and every later stage would wait forever, and Completion would never finish.
            _processTopicsBlock.Completion.ContinueWith(t => _checkRequestsBufferBlock.Complete());
        }


        private void LinkCheckRequestsBufferBlockToProcessRequestsTransformBlock()
        {
            _checkRequestsBufferBlock.LinkTo(_processRequestsTransformBlock, new DataflowLinkOptions { PropagateCompletion = true });
        }

        private void LinkProcessRequestsTransformBlockToBatchInsertsBlock()
        {
            _processRequestsTransformBlock.LinkTo(_batchInsertsBlock, new DataflowLinkOptions { PropagateCompletion = true });
        }

        private void LinkBatchInsertsBlockToInsertBlock()
        {
            _batchInsertsBlock.LinkTo(_insertBlock, new DataflowLinkOptions { PropagateCompletion = true });
        }

        private static BatchBlock<IBaseRow_FastUpdate3> CreateBatchInsertsBlock(CancellationTokenSource cancellationSource)
        {
            // Rows are grouped in fifties for the insert block, and a short final batch is still
            // sent on completion. For example, 120 rows give batches of 50, 50 and 20.
            return new BatchBlock<IBaseRow_FastUpdate3>(50, new GroupingDataflowBlockOptions { CancellationToken = cancellationSource.Token });
        }

        private static BufferBlock<FileSync_GetLocalChanges_CheckRequest> CreateCheckRequestsBufferBlock(CancellationTokenSource cancellationSource)
        {
            // Holds at most 100 requests waiting for the one-at-a-time transform stage.
            return new BufferBlock<FileSync_GetLocalChanges_CheckRequest>(new DataflowBlockOptions() { CancellationToken = cancellationSource.Token, BoundedCapacity = 100 });
        }

        private static BufferBlock<IFileSyncTopic> CreateInputBuffer(CancellationTokenSource cancellationSource)
        {
            // With capacity 10, SendAsync in AddFileSyncTopic waits while ten topics are queued.
            return new BufferBlock<IFileSyncTopic>(new DataflowBlockOptions() { CancellationToken = cancellationSource.Token, BoundedCapacity = 10 });
        }

        public async Task AddFileSyncTopic(IFileSyncTopic fileSyncTopic)
        {
            // Waits for room in the input buffer. The shared token ends the wait if the pipeline
            // is cancelled.
            await _inputBuffer.SendAsync(fileSyncTopic, this._cancellationSource.Token).ConfigureAwait(false);
        }

        public void AddedLastFileSyncTopic()
        {
            // Call once, after the last topic. Completion then passes down the chain stage by
            // stage.
            _inputBuffer.Complete();
        }

        public Task Completion()
        {
            // The insert block is the last stage, so its task finishes only after every earlier
            // stage has ended and the final batch has been handled.
            return _insertBlock.Completion;
        }
    }
}
