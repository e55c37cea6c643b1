/*
 * Starts removing one farm's file sync files in the background and immediately returns a request
 * ID. The caller can poll that ID via GetRemoveFarmFileSyncFilesStatusHandler. The ID is generated
 * up front. The background task fetches the user's file sync client from FileSyncGlobal, registers
 * a RemoveFiles_Status under the ID in RemoveFilesForFarmRequests and passes it to
 * RemoveFileSyncFilesForFarm. An empty FarmID starts nothing and returns Guid.Empty.
 */
using CropRecordsClientDB;
using CropRecordsPCL.Models;
using CropRecordsPCL.Models.FileSync;
using Newtonsoft.Json;
using NLog;
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace CropRecordsClientDB_Standard.FileSyncService.FileSyncServiceMessages
{
    [CropRecordsPCL.SRDISingleton]
    public class RemoveFarmFileSyncFilesHandler
    {
        private FileSyncGlobal fileSyncGlobal;
        private IClientDeviceUserLoginSettings clientDeviceUserLoginSettings;
        public RemoveFarmFileSyncFilesHandler(FileSyncGlobal fileSyncGlobal, IClientDeviceUserLoginSettings clientDeviceUserLoginSettings)
        {
            this.fileSyncGlobal = fileSyncGlobal;
            this.clientDeviceUserLoginSettings = clientDeviceUserLoginSettings;
        }

        public async Task<string> ProcessMessage_RemoveFarmFileSyncFiles(
            string request,
            bool inAppOnly,
            bool startedFromWindowsService
        )
        {
            var requestDTO = JsonConvert.DeserializeObject<RemoveFarmFileSyncFilesRequestDTO>(request);

            var resultDTO = new RemoveFarmFileSyncFilesResultDTO();

            // Generated before any work, so the same value can be both returned and used as the
            // status key.
            var requestID = Guid.NewGuid();

            var logger = LogManager.GetCurrentClassLogger();
            try
            {
                // For an empty FarmID no task is queued at all, and Guid.Empty is returned.
                if (requestDTO.FarmID != Guid.Empty)
                {

                    _ = Task.Run(
                        async () =>
                        {
                            try
                            {
                                logger.Debug(
                                    $"RemoveFarmFileSyncFilesHandler - ProcessMessage_RemoveFarmFileSyncFiles()"
                                );

                                // Created inside the task, so no status exists until the task
                                // runs.
                                var removeFilesStatus = new RemoveFiles_Status(requestID);

                                var fileSyncClient = await fileSyncGlobal.GetFileSyncClient(
                                        requestDTO.ClientDeviceUserID,
                                        inAppOnly,
                                        startedFromWindowsService,
                                        this.clientDeviceUserLoginSettings)
                                    .ConfigureAwait(false);

                                if (fileSyncClient != null)
                                {
                                    // If no client is found, this is skipped and the ID is never
                                    // registered, so every status poll for it returns the default
                                    // status.
                                    fileSyncClient.RemoveFilesForFarmRequests.TryAdd(
                                        requestID, removeFilesStatus);

                                    await fileSyncClient
                                        .RemoveFileSyncFilesForFarm(requestDTO.FarmID,
                                            removeFilesStatus)
                                        .ConfigureAwait(false);
                                }
                                else
                                {
                                    logger.Debug(
                                        $"RemoveFarmFileSyncFilesHandler - ProcessMessage_RemoveFarmFileSyncFiles(), fileSyncClient == null"
                                    );
                                }
                            }
                            catch (Exception e)
                            {
                                logger.Error(e.ToString());
                            }
                        }
                    );

                    // Set once the task is queued, before the client has been looked up. A
                    // non-empty result therefore does not guarantee that the removal will run.
                    resultDTO.Result = requestID;
                }
                else
                {
                    resultDTO.Result = Guid.Empty;
                }
            }
            catch (Exception e)
            {
                logger.Error(e.ToString());
            }

            return JsonConvert.SerializeObject(resultDTO);
        }
    }
}
