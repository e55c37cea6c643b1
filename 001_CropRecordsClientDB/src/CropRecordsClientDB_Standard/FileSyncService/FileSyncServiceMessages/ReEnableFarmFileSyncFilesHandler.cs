/*
 * Starts re-enabling the file sync files for a farm and replies at once with a request ID. The
 * caller can poll that ID through GetReEnableFarmFileSyncFilesStatusHandler. The ID is chosen
 * before the background task runs. Inside the task, a ReEnableFiles_Status is created under that
 * ID, added to the user's client's ReEnableFilesForFarmRequests and passed to
 * ReEnableFileSyncFilesForFarm. All work after deserialization happens in the task, and its errors
 * are only logged.
 */
using CropRecordsClientDB;
using CropRecordsPCL.Models;
using CropRecordsPCL.Models.FileSync;
using Newtonsoft.Json;
using NLog;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace CropRecordsClientDB_Standard.FileSyncService.FileSyncServiceMessages
{
    [CropRecordsPCL.SRDISingleton]
    public class ReEnableFarmFileSyncFilesHandler
    {
        private FileSyncGlobal fileSyncGlobal;
        private IClientDeviceUserLoginSettings clientDeviceUserLoginSettings;
        public ReEnableFarmFileSyncFilesHandler(FileSyncGlobal fileSyncGlobal, IClientDeviceUserLoginSettings clientDeviceUserLoginSettings)
        {
            this.fileSyncGlobal = fileSyncGlobal;
            this.clientDeviceUserLoginSettings = clientDeviceUserLoginSettings;
        }

        public async Task<string> ProcessMessage_ReEnableFarmFileSyncFiles(
            string request,
            bool inAppOnly,
            bool startedFromWindowsService
        )
        {
            var requestDTO = JsonConvert.DeserializeObject<ReEnableFarmFileSyncFilesRequestDTO>(request);

            var resultDTO = new ReEnableFarmFileSyncFilesResultDTO();

            // Generated before the task is queued, so the caller has the ID before any status for
            // it exists.
            var requestID = Guid.NewGuid();
            // An empty FarmID gives Guid.Empty here, and the task below then does nothing.
            // Guid.Empty therefore means no work was started.
            resultDTO.Result = requestDTO.FarmID != Guid.Empty ? requestID : Guid.Empty;

            // Queued even when FarmID is empty. The check repeated inside the task makes it exit
            // at once in that case.
            _ = Task.Run(
                async () =>
                {
                    var logger = LogManager.GetCurrentClassLogger();
                    try
                    {
                        if (requestDTO.FarmID != Guid.Empty)
                        {
                            logger.Debug(
                                $"FileSyncService_Server - ReEnableFarmFileSyncFiles()"
                            );

                            // Keyed by the same requestID that was returned to the caller, so
                            // status polls can find it.
                            var reEnableFilesStatus = new ReEnableFiles_Status(requestID);

                            var fileSyncClient = await fileSyncGlobal.GetFileSyncClient(
                                    requestDTO.ClientDeviceUserID,
                                    inAppOnly,
                                    startedFromWindowsService,
                                    this.clientDeviceUserLoginSettings)
                                .ConfigureAwait(false);


                            if (fileSyncClient != null)
                            {
                                // Registered before the work begins so that polls during the run
                                // can find it. The key is a freshly generated Guid. If no client
                                // is found, this line is skipped and every poll for the ID gets
                                // the default status.
                                fileSyncClient.ReEnableFilesForFarmRequests.TryAdd(
                                    requestID, reEnableFilesStatus);

                                // Awaited inside the task, so the reply above has already been
                                // serialized by the time this runs.
                                await fileSyncClient
                                    .ReEnableFileSyncFilesForFarm(
                                        requestDTO.FarmID,
                                        reEnableFilesStatus
                                    )
                                    .ConfigureAwait(false);
                            }
                            else
                            {
                                logger.Debug(
                                    $"ReEnableFarmFileSyncFilesHandler - ProcessMessage_ReEnableFarmFileSyncFiles(), fileSyncClient == null"
                                );
                            }
                        }
                    }
                    catch (Exception e)
                    {
                        logger.Error(e.ToString());
                    }
                }
            );

            return JsonConvert.SerializeObject(resultDTO);
        }
    }

    /// <summary>
    /// FarmID must be non-empty for any work to start. ClientDeviceUserID selects the file sync
    /// client.
    /// </summary>
    public class ReEnableFarmFileSyncFilesRequestDTO
    {
        public Guid ClientDeviceUserID { get; set; } = Guid.Empty;

        public Guid FarmID { get; set; } = Guid.Empty;
    }

    /// <summary>
    /// Guid.Empty when FarmID was empty, otherwise the ID to poll.
    /// </summary>
    public class ReEnableFarmFileSyncFilesResultDTO
    {
        public Guid Result { get; set; } = Guid.Empty;
    }
}
