/*
 * Answers a poll for the progress of an earlier re-enable request. It resolves the user's file
 * sync client through FileSyncGlobal and looks up RequestID in that client's
 * ReEnableFilesForFarmRequests map. ReEnableFarmFileSyncFilesHandler fills that map when it starts
 * the work. A found entry is converted with GetStruct and returned. An unknown ID, a missing
 * client or any exception after deserialization leaves Result at its default.
 */
using CropRecordsClientDB;
using CropRecordsPCL.Models;
using Newtonsoft.Json;
using NLog;
using System;
using System.Collections.Concurrent;
using System.Threading.Tasks;

namespace CropRecordsClientDB_Standard.FileSyncService.FileSyncServiceMessages
{
    [CropRecordsPCL.SRDISingleton]
    public class GetReEnableFarmFileSyncFilesStatusHandler
    {
        private FileSyncGlobal fileSyncGlobal;
        private IClientDeviceUserLoginSettings clientDeviceUserLoginSettings;
        public GetReEnableFarmFileSyncFilesStatusHandler(FileSyncGlobal fileSyncGlobal, IClientDeviceUserLoginSettings clientDeviceUserLoginSettings)
        {
            this.fileSyncGlobal = fileSyncGlobal;
            this.clientDeviceUserLoginSettings = clientDeviceUserLoginSettings;
        }

        public async Task<string> ProcessMessage_GetReEnableFarmFileSyncFilesStatus(
            string request,
            bool inAppOnly,
            bool startedFromWindowsService
        )
        {
            var requestDTO = JsonConvert.DeserializeObject<GetReEnableFarmFileSyncFilesStatusRequestDTO>(request);

            var resultDTO = new GetReEnableFarmFileSyncFilesStatusResultDTO();

            var logger = LogManager.GetCurrentClassLogger();
            try
            {
                logger.Debug(
                    $"GetReEnableFarmFileSyncFilesStatusHandler - ProcessMessage_GetReEnableFarmFileSyncFilesStatus()"
                );

                var fileSyncClient = await fileSyncGlobal.GetFileSyncClient(
                        requestDTO.ClientDeviceUserID,
                        inAppOnly,
                        startedFromWindowsService,
                        this.clientDeviceUserLoginSettings)
                    .ConfigureAwait(false);

                if (fileSyncClient != null)
                {
                    // The ID is added from a background task after the start reply has gone out. A
                    // poll that arrives before that task registers it, or one for a request whose
                    // client was not found, gets the default result.
                    if (fileSyncClient.ReEnableFilesForFarmRequests
                        .ContainsKey(requestDTO.RequestID))
                    {
                        // GetStruct converts the stored status entry into the
                        // ReEnableFiles_Status_Struct type that Result holds.
                        resultDTO.Result =
                            fileSyncClient.ReEnableFilesForFarmRequests[requestDTO.RequestID]
                                .GetStruct();
                    }
                }
                else
                {
                    logger.Debug(
                        $"FileSyncService_Server - GetReEnableFarmFileSyncFilesStatus(), fileSyncClient == null"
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

    /// <summary>
    /// Both IDs default to Guid.Empty. A Guid.Empty RequestID matches no entry, because the start
    /// handler never registers Guid.Empty.
    /// </summary>
    public class GetReEnableFarmFileSyncFilesStatusRequestDTO
    {
        public Guid ClientDeviceUserID { get; set; } = Guid.Empty;


        /// <summary>
        /// The Guid that ReEnableFarmFileSyncFilesHandler returned in its Result.
        /// </summary>
        public Guid RequestID { get; set; } = Guid.Empty;
    }

    /// <summary>
    /// Result keeps its default value when no status entry is found.
    /// </summary>
    public class GetReEnableFarmFileSyncFilesStatusResultDTO
    {
        public CropRecordsPCL.Models.FileSync.ReEnableFiles_Status_Struct Result { get; set; }
    }
}
