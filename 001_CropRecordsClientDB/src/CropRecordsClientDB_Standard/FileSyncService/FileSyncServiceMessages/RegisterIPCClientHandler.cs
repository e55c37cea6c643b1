/*
 * Registers an inter-process client with FileSyncGlobal, using the device ID, user ID and local
 * application data folder from the JSON request. It replies whether registration succeeded. The
 * inAppOnly and startedFromWindowsService flags are accepted but are not used here.
 */
using CropRecordsClientDB;
using Newtonsoft.Json;
using NLog;
using System;
using System.Collections.Concurrent;
using System.Threading.Tasks;

namespace CropRecordsClientDB_Standard.FileSyncService.FileSyncServiceMessages
{
    [CropRecordsPCL.SRDISingleton]
    public class RegisterIPCClientHandler
    {
        private FileSyncGlobal fileSyncGlobal;
        public RegisterIPCClientHandler(FileSyncGlobal fileSyncGlobal)
        {
            this.fileSyncGlobal = fileSyncGlobal;
        }

        public async Task<string> ProcessMessage_RegisterIPCClient(
            string request,
            bool inAppOnly,
            bool startedFromWindowsService
        )
        {
            var requestDTO = JsonConvert.DeserializeObject<RegisterIPCClientRequestDTO>(request);

            var resultDTO = new RegisterIPCClientResultDTO();

            try
            {
                // The reply mirrors the bool that RegisterIPCClient returns.
                var success = await this.fileSyncGlobal
                .RegisterIPCClient(requestDTO.ClientDeviceID, requestDTO.ClientDeviceUserID, requestDTO.LocalApplicationDataFolder)
                .ConfigureAwait(false);

                resultDTO.Succeeded = success;
            }
            catch (Exception)
            {
                // Any exception from registration is swallowed without logging and reported as
                // Succeeded = false.
                resultDTO.Succeeded = false;
            }

            return JsonConvert.SerializeObject(resultDTO);
        }
    }
}
