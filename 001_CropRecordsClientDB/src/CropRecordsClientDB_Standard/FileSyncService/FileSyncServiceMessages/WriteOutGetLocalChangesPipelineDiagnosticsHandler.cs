/*
 * Handles a JSON request to have one user's sync client write out diagnostics of its local-changes
 * pipeline. It parses the user ID, looks up the client through FileSyncGlobal and awaits the
 * write. It returns a JSON result whose Success is true only when the client existed and the write
 * completed.
 */
using CropRecordsClientDB;
using CropRecordsPCL;
using CropRecordsPCL.FileSync;
using CropRecordsPCL.Models;
using Newtonsoft.Json;
using NLog;
using System.Data.Common;
using System.Diagnostics;
using static SkiaSharp.SKImageFilter;


namespace CropRecordsClientDB_Standard.FileSyncService.FileSyncServiceMessages
{
    [SRDISingleton]
    public class WriteOutGetLocalChangesPipelineDiagnosticsHandler
    {
        private FileSyncGlobal _fsg;
        private IClientDeviceUserLoginSettings _clientDeviceUserLoginSettings;

        public WriteOutGetLocalChangesPipelineDiagnosticsHandler(FileSyncGlobal fileSyncGlobal, IClientDeviceUserLoginSettings clientDeviceUserLoginSettings)
        {
            _fsg = fileSyncGlobal;
            _clientDeviceUserLoginSettings = clientDeviceUserLoginSettings;
        }

        public async Task<string> ProcessMessage_WriteOutGetLocalChangesPipelineDiagnostics(string request, bool inAppOnly, bool startedFromWindowsService)
        {
            // Parsing runs outside the try. A malformed request therefore throws to the caller,
            // while lookup and write errors are logged and give Success false.
            var requestDTO = JsonConvert.DeserializeObject<WriteOutGetLocalChangesPipelineDiagnosticsRequestDTO>(request);
            var resultDTO = new WriteOutGetLocalChangesPipelineDiagnosticsResultDTO();
            var logger = NLog.LogManager.GetCurrentClassLogger();

            try
            {
                logger.Debug($"WriteOutGetLocalChangesPipelineDiagnosticsHandler - ProcessMessage_WriteOutGetLocalChangesPipelineDiagnostics()");
                var fileSyncClient = await _fsg.GetFileSyncClient(requestDTO.ClientDeviceUserID, inAppOnly, startedFromWindowsService, _clientDeviceUserLoginSettings).ConfigureAwait(false);
                // A null client is only logged at debug level and leaves Success false.
                if (fileSyncClient != null)
                {
                    await fileSyncClient.WriteOutGetLocalChangesPipelineDiagnostics().ConfigureAwait(false);
                    resultDTO.Success = true;
                }
                else
                {
                    logger.Debug("ProcessMessage_WriteOutGetLocalChangesPipelineDiagnostics - ProcessMessage_WriteOutGetLocalChangesPipelineDiagnostics(), fileSyncClient == null");
                }
            }
            catch (Exception exc)
            {
                // The full exception text, including the stack trace, goes to the error log.
                logger.Error(exc.ToString());
            }

            return JsonConvert.SerializeObject(resultDTO);
        }
    }
    public class WriteOutGetLocalChangesPipelineDiagnosticsRequestDTO
    {
        /// <summary>
        /// The ID stays Guid.Empty when the JSON omits it.
        /// </summary>
        public Guid ClientDeviceUserID { get; set; } = Guid.Empty;
    }

    public class WriteOutGetLocalChangesPipelineDiagnosticsResultDTO
    {
        public bool Success { get; set; }
    }
}
