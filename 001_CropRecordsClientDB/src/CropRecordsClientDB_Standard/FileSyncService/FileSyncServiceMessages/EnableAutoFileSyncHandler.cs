/*
 * Turns a JSON request into an EnableAutoFileSync call on the user's file sync client. The client
 * is resolved through the shared FileSyncGlobal using the inAppOnly and startedFromWindowsService
 * flags. The work is awaited inline and there is no try/catch, so deserialization and client
 * exceptions propagate to the caller. The returned result never has Success set, so it serializes
 * as false whether or not auto sync was enabled.
 */
using CropRecordsClientDB;
using CropRecordsPCL.Models;
using Newtonsoft.Json;
using NLog;
using System.Threading.Tasks;

namespace CropRecordsClientDB_Standard.FileSyncService.FileSyncServiceMessages
{
    [CropRecordsPCL.SRDISingleton]
    public class EnableAutoFileSyncHandler
    {
        private FileSyncGlobal fileSyncGlobal;
        private IClientDeviceUserLoginSettings clientDeviceUserLoginSettings;
        public EnableAutoFileSyncHandler(FileSyncGlobal fileSyncGlobal, IClientDeviceUserLoginSettings clientDeviceUserLoginSettings)
        {
            this.fileSyncGlobal = fileSyncGlobal;
            this.clientDeviceUserLoginSettings = clientDeviceUserLoginSettings;
        }

        public async Task<string> ProcessMessage_EnableAutoFileSync(
            string request,
            bool inAppOnly,
            bool startedFromWindowsService
        )
        {
            var requestDTO = JsonConvert.DeserializeObject<EnableAutoFileSyncRequestDTO>(request);

            var resultDTO = new EnableAutoFileSyncResultDTO();

            var logger = LogManager.GetCurrentClassLogger();
            logger.Debug(
                $"FileSyncService_Server - EnableAutoSync()"
            );

            // Uses the same lookup as the other handlers, keyed by ClientDeviceUserID and the
            // login settings injected at construction.
            var fileSyncClient = await fileSyncGlobal.GetFileSyncClient(
                    requestDTO.ClientDeviceUserID,
                    inAppOnly,
                    startedFromWindowsService,
                    this.clientDeviceUserLoginSettings)
                .ConfigureAwait(false);

            // A null client is logged at debug level and is otherwise ignored, and the caller
            // still gets a normal reply.
            if (fileSyncClient != null)
            {
                await fileSyncClient.EnableAutoFileSync();
            }
            else
            {
                logger.Debug(
                    $"FileSyncService_Server - EnableAutoSync(), fileSyncClient == null"
                );
            }

            return JsonConvert.SerializeObject(resultDTO);
        }
    }

    /// <summary>
    /// Names the user whose file sync client is looked up. It defaults to Guid.Empty when the JSON
    /// omits it.
    /// </summary>
    public class EnableAutoFileSyncRequestDTO
    {
        public System.Guid ClientDeviceUserID { get; set; } = System.Guid.Empty;
    }
}
