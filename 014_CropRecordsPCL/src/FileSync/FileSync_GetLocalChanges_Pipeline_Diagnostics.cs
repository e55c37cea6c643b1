/*
 * Collects runtime diagnostics for one local-changes pipeline: per-stage work counters, a set of
 * in-flight work entries keyed by Guid, and a status dump that logs the queue lengths of the
 * pipeline's blocks. Every increment, entry change and status dump goes through one awaitable
 * SemaphoreSlim, so blocks running on different threads can update it at the same time.
 * SetPipeline must be called first, which the pipeline's setup does. Until then, WriteOutStatus
 * logs only its start and end lines.
 */
using Microsoft.Extensions.Logging;
using System;
using System.Threading;
using System.Threading.Tasks;
using Microsoft.Extensions.Configuration;
using CropRecordsCore;
using NodaTime;
using Microsoft.Extensions.Primitives;
using System.Threading.Tasks.Dataflow;
using System.Text;
using System.Collections.Generic;
using System.Linq;

namespace CropRecordsPCL.FileSync
{
    [SRDITransient]
    public class FileSync_GetLocalChanges_Pipeline_Diagnostics 
    {
        ILogger<FileSync_GetLocalChanges_Pipeline_Diagnostics> _logger;
        /// <summary>
        /// A count of 1 of 1 lets one caller in at a time. WaitAsync lets waiting callers yield
        /// instead of blocking a thread.
        /// </summary>
        readonly SemaphoreSlim _lock;
        FileSync_GetLocalChanges_Pipeline pipeline;
        /// <summary>
        /// Entries are added when a stage starts a request and removed when it finishes. Whatever
        /// remains at a status dump is work still running or left behind by a failure.
        /// </summary>
        readonly Dictionary<Guid, string> entries;
        int checkLocalFileCount;
        int checkLocalDirectoryCount;
        int deleteFileSyncFileCount;
        int processRequestsTransformBlockCount;
        int processTopicsBlockCount;
        int insertBlockCount;
        int directoriesPoppedCount;

        public FileSync_GetLocalChanges_Pipeline_Diagnostics(ILogger<FileSync_GetLocalChanges_Pipeline_Diagnostics> logger)
        {
            _logger = logger;
            _lock = new(1, 1);
            entries = new Dictionary<Guid, string>();            
        }

        /// <summary>
        /// The pipeline's SetupPipeline calls this, so the counts cover only the pipeline most
        /// recently set.
        /// </summary>
        public void SetPipeline(FileSync_GetLocalChanges_Pipeline pipeline)
        {
            this.pipeline = pipeline;
            ResetCounters();
        }

        /// <summary>
        /// Runs without taking the lock. The pipeline calls it before creating its blocks.
        /// </summary>
        private void ResetCounters()
        {
            this.checkLocalFileCount = 0;
            this.checkLocalDirectoryCount = 0;
            this.deleteFileSyncFileCount = 0;
            this.processRequestsTransformBlockCount=0;
            this.processTopicsBlockCount = 0;
            this.insertBlockCount = 0;
            this.entries.Clear();
        }

        /// <summary>
        /// A duplicate ID is ignored and the first text is kept. The transform stage uses a fresh
        /// Guid for each request, so duplicates do not arise there.
        /// </summary>
        public async Task AddEntry(Guid entryID, string entryText)
        {
            await _lock.WaitAsync().ConfigureAwait(false);
            try
            {
                if (!entries.ContainsKey(entryID))
                {
                    entries.Add(entryID, entryText); 
                }
            }
            finally
            {
                _lock.Release();
            }
        }

        /// <summary>
        /// Removing an unknown ID has no effect, so removing twice does nothing more.
        /// </summary>
        public async Task RemoveEntry(Guid entryID)
        {
            await _lock.WaitAsync().ConfigureAwait(false);
            try
            {
                if (entries.ContainsKey(entryID))
                {
                    entries.Remove(entryID);
                }
            }
            finally
            {
                _lock.Release();
            }
        }


        /// <summary>
        /// Each increment takes the shared lock and releases it in finally, so an exception inside
        /// cannot leave it held.
        /// </summary>
        public async Task IncrementCheckLocalFileCount()
        {
            await _lock.WaitAsync().ConfigureAwait(false);
            try
            {
                checkLocalFileCount++;
            }
            finally
            {
                _lock.Release();
            }
        }
        public async Task IncrementCheckLocalDirectoryCount()
        {
            await _lock.WaitAsync().ConfigureAwait(false);
            try
            {
                checkLocalDirectoryCount++;
            }
            finally
            {
                _lock.Release();
            }
        }
        public async Task IncrementDeleteFileSyncFileCount()
        {
            await _lock.WaitAsync().ConfigureAwait(false);
            try
            {
                deleteFileSyncFileCount++;
            }
            finally
            {
                _lock.Release();
            }
        }
        public async Task IncrementProcessRequestsTransformBlockCount()
        {
            await _lock.WaitAsync().ConfigureAwait(false);
            try
            {
                processRequestsTransformBlockCount++;
            }
            finally
            {
                _lock.Release();
            }
        }
        public async Task IncrementProcessTopicsBlockCount()
        {
            await _lock.WaitAsync().ConfigureAwait(false);
            try
            {
                processTopicsBlockCount++;
            }
            finally
            {
                _lock.Release();
            }
        }
        public async Task IncrementInsertBlockCount()
        {
            await _lock.WaitAsync().ConfigureAwait(false);
            try
            {
                insertBlockCount++;
            }
            finally
            {
                _lock.Release();
            }
        }
        public async Task IncrementDirectoriesPoppedCount()
        {
            await _lock.WaitAsync().ConfigureAwait(false);
            try
            {
                directoriesPoppedCount++;
            }
            finally
            {
                _lock.Release();
            }
        }

        /// <summary>
        /// The whole report is built under the lock, so the counters and entries are read as one
        /// snapshot with respect to the other methods here. The block counts come from the
        /// pipeline's blocks, which this lock does not govern.
        /// </summary>
        public async Task WriteOutStatus()
        {
            await _lock.WaitAsync().ConfigureAwait(false);
            try
            {
                StringBuilder sb = new StringBuilder();
                sb.AppendLine("-------FileSync_GetLocalChanges_Pipeline_Diagnostics - Starting------");
                // With no pipeline set, only the start and end lines are logged.
                if (pipeline != null)
                {
                    sb.AppendLine($"  inputBuffer.Count={pipeline._inputBuffer.Count}");
                    sb.AppendLine($"  processTopicsBlock.InputCount={pipeline._processTopicsBlock.InputCount}");
                    sb.AppendLine($"  checkRequestsBufferBlock.Count={pipeline._checkRequestsBufferBlock.Count}");
                    sb.AppendLine($"  processRequestsTransformBlock.InputCount={pipeline._processRequestsTransformBlock.InputCount}");
                    sb.AppendLine($"  batchInsertsBlock.OutputCount={pipeline._batchInsertsBlock.OutputCount}");
                    sb.AppendLine($"  insertBlock.InputCount={pipeline._insertBlock.InputCount}");

                    sb.AppendLine($"  CheckLocalFileCount={this.checkLocalFileCount}");
                    sb.AppendLine($"  CheckLocalDirectoryCount={this.checkLocalDirectoryCount}");
                    sb.AppendLine($"  DeleteFileSyncFileCount={this.deleteFileSyncFileCount}");
                    sb.AppendLine($"  Entries.Count={this.entries.Count}");
                    var wrok = this.entries.Select(t => t.Value).ToList();
                    // Each in-flight entry's text goes on its own line, after the counters.
                    foreach (var text in wrok)
                    {
                        sb.AppendLine(text);
                    }
                }
                sb.AppendLine("-------FileSync_GetLocalChanges_Pipeline_Diagnostics - Complete -------");

                // Written at Debug level, so it appears only when the logger enables Debug. A null
                // logger skips output entirely.
                _logger?.LogDebug(sb.ToString());
            }
            finally
            {
                _lock.Release();
            }
        }



    }
}
