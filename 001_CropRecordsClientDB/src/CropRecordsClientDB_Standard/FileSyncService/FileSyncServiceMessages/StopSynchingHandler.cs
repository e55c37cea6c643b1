/*
 * Handles a JSON request to stop file sync for one user without waiting for it. The method parses
 * the request, starts the stop on a thread-pool task and returns a JSON result at once. Success
 * means only that parsing worked and the task was queued, not that sync has stopped.
 */
using CropRecordsClientDB;
using CropRecordsPCL;
using CropRecordsPCL.Models;
using Newtonsoft.Json;
using NLog;
using System.Data.Common;
using System.Diagnostics;
using static SkiaSharp.SKImageFilter;


namespace CropRecordsClientDB_Standard.FileSyncService.FileSyncServiceMessages
{
    [SRDISingleton]
    public class StopSynchingHandler
    {
        private FileSyncGlobal _fsg;
        private IClientDeviceUserLoginSettings _clientDeviceUserLoginSettings;

        public StopSynchingHandler(FileSyncGlobal fileSyncGlobal, IClientDeviceUserLoginSettings clientDeviceUserLoginSettings)
        {
            _fsg = fileSyncGlobal;
            _clientDeviceUserLoginSettings = clientDeviceUserLoginSettings;
        }

        public async Task<string> processMessage_StopSynching(string request, bool inAppOnly, bool startedFromWindowsService)
        {
            var resultDTO = new StopSynchingResultDTO();

            try
            {
                var requestDto = JsonConvert.DeserializeObject<StopSynchingRequestDTO>(request);

                //The actual call to StopFileSync waits for everything to Stop. And we don't
                //need to wait on that. Just Call it and return a success as quickly as possible
                _ = Task.Run(async () =>
                    {
                        NLog.LogManager.GetCurrentClassLogger().Debug("FileSyncService_Server - StopSynching()");

                        var crFileSyncClient = await _fsg.GetFileSyncClient(requestDto.ClientDeviceUserID, inAppOnly, startedFromWindowsService, _clientDeviceUserLoginSettings).ConfigureAwait(false);
                        await crFileSyncClient.StopFileSync().ConfigureAwait(false);
                    });

                resultDTO.Success = true;
            }
            catch (Exception exc)
            {
                // A parse failure leaves Success false. Under a debugger it also breaks here.
                if (Debugger.IsAttached)
                    Debugger.Break();
            }

            return JsonConvert.SerializeObject(resultDTO);
        }

    }
    public class StopSynchingRequestDTO
    {
        /// <summary>
        /// The ID stays Guid.Empty when the JSON omits it.
        /// </summary>
        public Guid ClientDeviceUserID { get; set; } = Guid.Empty;
    }

    public class StopSynchingResultDTO
    {
        public bool Success { get; set; }
    }
}
