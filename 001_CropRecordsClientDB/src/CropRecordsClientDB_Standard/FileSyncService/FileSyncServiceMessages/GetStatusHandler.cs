/*
 * Returns the file sync statuses that FileSyncGlobal reports for one client device user,
 * serialized as JSON.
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
    public class GetStatusHandler
    {
        private FileSyncGlobal fileSyncGlobal;
        public GetStatusHandler(FileSyncGlobal fileSyncGlobal)
        {
            this.fileSyncGlobal = fileSyncGlobal;
        }

        public async Task<string> ProcessMessage_GetStatus(
            string request
        )
        {
            var requestDTO = JsonConvert.DeserializeObject<GetStatusRequestDTO>(request);

            // There is no try/catch here, so deserialization or GetStatuses failures propagate to
            // the caller. Success is never set and stays false.
            var resultDTO = new GetStatusResultDTO()
            {
                Statuses = await this.fileSyncGlobal.GetStatuses(requestDTO.ClientDeviceUserID)
                    .ConfigureAwait(false),
            };

            return JsonConvert.SerializeObject(resultDTO);
        }
    }
}
