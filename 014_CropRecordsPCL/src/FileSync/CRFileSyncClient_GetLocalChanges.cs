/*
 * Runs one local-change scan. It sets up a freshly resolved pipeline with the caller's
 * cancellation, crawler config, status, cache and diagnostics. It then feeds the pipeline each
 * active topic, signals that no more are coming, waits for it to drain and saves the directory
 * changed-time repository. Topics come from the caller's list, or, when that list is null, from
 * every stored topic marked as FolderPathOwner. A cancelled run returns early without signalling
 * the last topic, awaiting completion, saving or stopping the timer.
 */
using System.Runtime.CompilerServices;
using CropRecordsPCL.Models.FileSync;
using CropRecordsPCL.Timing;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Extensions.Logging;

namespace CropRecordsPCL.FileSync;

[SRDITransient]
public class CRFileSyncClient_GetLocalChanges {
    private readonly IFileSyncTopicRepository cdw;
    private readonly IFileSyncDirectoryChangedTimeRepository cdx;
    private readonly IServiceProvider cdy;
    private readonly ILogger<CRFileSyncClient_GetLocalChanges> cdz;


    public CRFileSyncClient_GetLocalChanges(IFileSyncTopicRepository fileSyncTopicRepository,
        IFileSyncDirectoryChangedTimeRepository fileSyncDirectoryChangedTimeRepository,
        IServiceProvider serviceProvider, ILogger<CRFileSyncClient_GetLocalChanges> logger) {
        cdw = fileSyncTopicRepository;
        cdx = fileSyncDirectoryChangedTimeRepository;
        cdy = serviceProvider;
        cdz = logger;
    }

    public async Task GetLocalChanges2(FileSyncStatusStruct fileSyncStatus, FileSyncCache fileSyncCache,
        CancellationTokenSource cancellationSource, FileSyncCrawlerConfig crawlerConfig,
        List<IFileSyncTopic> topicsToSync, FileSync_GetLocalChanges_Pipeline_Diagnostics getLocalChangesPipelineDiagnostics) {
        if (cancellationSource.IsCancellationRequested) return;
        var timer1 =
            TimingAnalyzer.Start("ClientDeviceUser_FileSync.GetLocalChanges2");

        cdz?.LogDebug("Starting GetLocalChanges2");

        // A new pipeline is resolved on every call, and GetRequiredService throws if none is
        // registered.
        var pipeline =
            cdy
                .GetRequiredService<FileSync_GetLocalChanges_Pipeline>();

        pipeline.SetupPipeline(cancellationSource, crawlerConfig, fileSyncStatus, fileSyncCache,getLocalChangesPipelineDiagnostics);

        // Only topics with FolderPathOwner set are kept, and this filtered list is the fallback
        // when topicsToSync is null.
        var fileSyncTopics = (await cdw.FileSyncTopics().ConfigureAwait(false))
            .Where(t => t.FolderPathOwner)
            .ToList();

        // The crawler config below still receives the full owner list, even when the caller
        // narrows which topics are scanned.
        var topicsForSync = topicsToSync ?? fileSyncTopics;

        if (cancellationSource.IsCancellationRequested) return;

        crawlerConfig.SetFileSyncTopics(fileSyncTopics);

        cdz?.LogDebug($"GetLocalChanges2 found {topicsForSync.Count} Topics To Sync");

        foreach (var topic in topicsForSync) {
            // Cancellation is checked before each topic, so a cancel stops further topics from
            // being added but leaves already added ones in the pipeline.
            if (cancellationSource.IsCancellationRequested) {
                cdz?.LogDebug("GetLocalChanges2 cancelled 44889900");
                return;
            }

            // Inactive topics are passed over silently and are not counted in any way.
            if (topic.Active) await pipeline.AddFileSyncTopic(topic).ConfigureAwait(false);
        }

        // Called once, after the loop, so the pipeline knows no further topics will arrive before
        // Completion is awaited.
        pipeline.AddedLastFileSyncTopic();
        cdz?.LogDebug("GetLocalChanges2 AddedLastFileSyncTopic");
        await pipeline.Completion().ConfigureAwait(false);
        cdz?.LogDebug("GetLocalChanges2 Completed");
        // The save happens only after the pipeline has drained, and it is skipped on any early
        // cancel return.
        await cdx.SaveChanges().ConfigureAwait(false);
        cdz?.LogDebug("GetLocalChanges2 Changes Saved");

        timer1.Stop();
    }
}
