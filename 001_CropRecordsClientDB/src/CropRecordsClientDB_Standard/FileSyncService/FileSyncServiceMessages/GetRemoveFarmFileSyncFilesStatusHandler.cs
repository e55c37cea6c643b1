/*
 * Answers a poll for the progress of a remove-files request started by
 * RemoveFarmFileSyncFilesHandler. It gets the user's file sync client from FileSyncGlobal, looks
 * up RequestID in RemoveFilesForFarmRequests and returns that entry's GetStruct value. When there
 * is no match, Result keeps its default. Errors are logged rather than thrown, except a
 * deserialization failure, which happens outside the try.
 */
using CropRecordsClientDB;
using CropRecordsPCL.Models;
using CropRecordsPCL.Models.FileSync;
using Newtonsoft.Json;
using NLog;
using System;
using System.Collections.Concurrent;
using System.Threading.Tasks;

namespace CropRecordsClientDB_Standard.FileSyncService.FileSyncServiceMessages
{
    [CropRecordsPCL.SRDISingleton]
    public class GetRemoveFarmFileSyncFilesStatusHandler
    {
        private FileSyncGlobal fileSyncGlobal;
        private IClientDeviceUserLoginSettings clientDeviceUserLoginSettings;
        public GetRemoveFarmFileSyncFilesStatusHandler(FileSyncGlobal fileSyncGlobal, IClientDeviceUserLoginSettings clientDeviceUserLoginSettings)
        {
            this.fileSyncGlobal = fileSyncGlobal;
            this.clientDeviceUserLoginSettings = clientDeviceUserLoginSettings;
        }

        public async Task<string> ProcessMessage_GetRemoveFarmFileSyncFiles(
            string request,
            bool inAppOnly,
            bool startedFromWindowsService
        )
        {
            var requestDTO = JsonConvert.DeserializeObject<GetRemoveFarmFileSyncFilesStatusRequestDTO>(request);

            var resultDTO = new GetRemoveFarmFileSyncFilesStatusResultDTO();

            var logger = LogManager.GetCurrentClassLogger();
            try
            {

                // Resolved with the same flags and login settings as the start handler, so that
                // the lookup finds the client where the status was registered.
                var fileSyncClient = await fileSyncGlobal.GetFileSyncClient(
                    requestDTO.ClientDeviceUserID,
                    inAppOnly,
                    startedFromWindowsService,
                    this.clientDeviceUserLoginSettings)
                    .ConfigureAwait(false);

                if (fileSyncClient != null)
                {
                    // Entries are added by a background task after the start reply is sent. An
                    // early poll can therefore miss and get the default.
                    if (fileSyncClient.RemoveFilesForFarmRequests
                        .ContainsKey(requestDTO.RequestID))
                    {
                        resultDTO.Result =
                            fileSyncClient.RemoveFilesForFarmRequests[requestDTO.RequestID]
                                .GetStruct();
                    }
                }
                else
                {
                    // A null client is only logged, and the default Result is returned.
                    logger.Debug(
                        $"FileSyncService_Server - GetRemoveFarmFileSyncFilesStatus(), fileSyncClient == null"
                    );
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
