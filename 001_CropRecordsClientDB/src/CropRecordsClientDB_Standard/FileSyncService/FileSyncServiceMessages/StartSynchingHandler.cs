/*
 * Starts file sync for one client device user without making the caller wait. StartSynching
 * deserializes the request and queues StartSynchingAsync on the thread pool. It replies Success =
 * true as soon as the task is queued. The async part resolves the user's file sync client through
 * FileSyncGlobal and calls StartFileSync with null topics. Background failures are only logged, so
 * Success reports that the sync was started, not that it worked.
 */
using CropRecordsClientDB;
using CropRecordsPCL.Models;
using Newtonsoft.Json;
using NLog;
using System;
using System.Threading.Tasks;

namespace CropRecordsClientDB_Standard.FileSyncService.FileSyncServiceMessages
{
    [CropRecordsPCL.SRDISingleton]
    public class StartSynchingHandler
    {
        private FileSyncGlobal fileSyncGlobal;
        private IClientDeviceUserLoginSettings clientDeviceUserLoginSettings;
        public StartSynchingHandler(FileSyncGlobal fileSyncGlobal, IClientDeviceUserLoginSettings clientDeviceUserLoginSettings)
        {
            this.fileSyncGlobal = fileSyncGlobal;
            this.clientDeviceUserLoginSettings = clientDeviceUserLoginSettings;
        }

        public string StartSynching(string request,
            bool inAppOnly,
            bool startedFromWindowsService)
        {
            StartSynchingRequestDTO requestDto;
            var result = new StartSynchingResultDTO();
            try
            {
                requestDto = JsonConvert.DeserializeObject<StartSynchingRequestDTO>(request);

                // The task is discarded, not awaited. StartSynchingAsync catches its own
                // exceptions, so none of them reach this method.
                _ = Task.Run(async () =>
                {
                    await StartSynchingAsync(requestDto.ClientDeviceUserID,
                    inAppOnly,
                    startedFromWindowsService).ConfigureAwait(false);
                });
                // Set right after queueing, before the client is resolved.
                result.Success = true;
            }
            catch (Exception)
            {
                // A deserialization failure leaves Success false. Under an attached debugger it
                // also breaks here; otherwise it is silent.
                if (System.Diagnostics.Debugger.IsAttached)
                    System.Diagnostics.Debugger.Break();
            }
            return JsonConvert.SerializeObject(result);
        }

        /// <summary>
        /// Runs on the thread pool. Every exception is caught and logged, so nothing escapes to the
        /// discarded task.
        /// </summary>
        private async Task StartSynchingAsync(Guid ClientDeviceUserID,
            bool inAppOnly,
            bool startedFromWindowsService)
        {
            var logger = LogManager.GetCurrentClassLogger();
            try
            {
                logger.Debug(
                    $"FileSyncService_Server - StartSynching()"
                );
                var fileSyncClient = await fileSyncGlobal.GetFileSyncClient(
                        ClientDeviceUserID,
                        inAppOnly,
                        startedFromWindowsService,
                        this.clientDeviceUserLoginSettings
                        )
                    .ConfigureAwait(false);


                if (fileSyncClient != null)
                {
                    // Passes null topics, whereas FileSyncDirectoryOrFileHandler passes the topics
                    // matched to a path.
                    await fileSyncClient
                       .StartFileSync(null, null)
                       .ConfigureAwait(false);
                }
                else
                {
                    logger.Debug(
                        $"FileSyncService_Server - StartSynching(), fileSyncClient == null"
                    );
                }
            }
            catch (Exception e)
            {
                logger.Error(e.ToString());
            }
        }
    }
    /// <summary>
    /// ClientDeviceUserID defaults to Guid.Empty when the JSON omits it.
    /// </summary>
    public class StartSynchingRequestDTO
    {
        public Guid ClientDeviceUserID { get; set; } = Guid.Empty;
    }

    public class StartSynchingResultDTO
    {
        public bool Success { get; set; }
    }
}
