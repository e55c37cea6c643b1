/*
 * Handles a JSON request to stop file sync for one client device user and turn off automatic sync.
 * It parses the user ID, asks FileSyncGlobal for that user's sync client and awaits the stop. It
 * returns a JSON result whose Success is true only when a client was found and stopping completed.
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
    public class StopFileSyncAndDisableAutoFileSyncHandler
    {
        private FileSyncGlobal _fsg;
        private IClientDeviceUserLoginSettings _clientDeviceUserLoginSettings;
        public StopFileSyncAndDisableAutoFileSyncHandler(FileSyncGlobal fileSyncGlobal, IClientDeviceUserLoginSettings clientDeviceUserLoginSettings)
        {
            _fsg = fileSyncGlobal;
            _clientDeviceUserLoginSettings = clientDeviceUserLoginSettings;
        }


        public async Task<string> ProcessMessage_StopFileSyncAndDisableAutoFileSync(string request, bool inAppOnly, bool startedFromWindowsService)
        {
            // With no try/catch, a malformed request or a failing stop throws to the caller
            // instead of giving Success false.
            var requestDTO = JsonConvert.DeserializeObject<StopFileSyncAndDisableAutoFileSyncRequestDTO>(request);
            var resultDTO = new StopFileSyncAndDisableAutoFileSyncResultDTO();

            NLog.LogManager.GetCurrentClassLogger().Debug("FileSyncService_Server - StopSynchingAndDisableAutoSync()");

            // As in the diagnostics handler, the returned client is checked for null before use.
            var crFileSyncClient = await _fsg.GetFileSyncClient(requestDTO.ClientDeviceUserID, inAppOnly, startedFromWindowsService, _clientDeviceUserLoginSettings).ConfigureAwait(false);
            // A missing client returns the default result, with Success false.
            if (crFileSyncClient == null)
                return JsonConvert.SerializeObject(resultDTO);
            await crFileSyncClient.StopSynchingAndDisableAutoFileSync();
            resultDTO.Success = true;

            return JsonConvert.SerializeObject(resultDTO);
        }





    }
    public class StopFileSyncAndDisableAutoFileSyncRequestDTO
    {
        /// <summary>
        /// The ID stays Guid.Empty when the JSON omits it.
        /// </summary>
        public Guid ClientDeviceUserID { get; set; } = Guid.Empty;
    }

    public class StopFileSyncAndDisableAutoFileSyncResultDTO
    {
        public bool Success { get; set; }
    }



}
