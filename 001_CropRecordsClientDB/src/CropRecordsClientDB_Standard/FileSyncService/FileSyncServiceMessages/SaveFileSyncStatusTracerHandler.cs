/*
 * Writes a snapshot of a user's file sync status tracer to the file path named in the JSON
 * request. It resolves the file sync client through FileSyncGlobal and takes the tracer from the
 * client's FileSyncStatus. It then writes the text from TakeSnapShot with File.WriteAllText, which
 * overwrites any existing file. Result becomes "Success" whenever a client exists, even if the
 * client had no tracer and nothing was written. Otherwise Result stays empty.
 */
using CropRecordsClientDB;
using CropRecordsPCL.Models;
using Newtonsoft.Json;
using NLog;
using System;
using System.IO;
using System.Threading.Tasks;

namespace CropRecordsClientDB_Standard.FileSyncService.FileSyncServiceMessages
{

    [CropRecordsPCL.SRDISingleton]
    public class SaveFileSyncStatusTracerHandler
    {
        private FileSyncGlobal fileSyncGlobal;
        private IClientDeviceUserLoginSettings clientDeviceUserLoginSettings;
        public SaveFileSyncStatusTracerHandler(FileSyncGlobal fileSyncGlobal, IClientDeviceUserLoginSettings clientDeviceUserLoginSettings)
        {
            this.fileSyncGlobal = fileSyncGlobal;
            this.clientDeviceUserLoginSettings = clientDeviceUserLoginSettings;
        }

        public async Task<string> ProcessMessage_SaveFileSyncStatusTracerHandler(
            string request,
            bool inAppOnly,
            bool startedFromWindowsService
        )
        {

            var requestDTO = JsonConvert.DeserializeObject<SaveFileSyncStatusTracerRequestDTO>(request);

            var resultDTO = new SaveFileSyncStatusTracerResultDTO();

            var logger = LogManager.GetCurrentClassLogger();
            try
            {
                logger.Debug(
                    $"SaveFileSyncStatusTracerHandler - ProcessMessage_SaveFileSyncStatusTracerHandler()"
                );

                var fileSyncClient = await fileSyncGlobal.GetFileSyncClient(
                        requestDTO.ClientDeviceUserID,
                        inAppOnly,
                        startedFromWindowsService,
                        this.clientDeviceUserLoginSettings
                        )
                    .ConfigureAwait(false);


                if (fileSyncClient != null)
                {
                    // Null-conditional access means that a client with no FileSyncStatus, or no
                    // tracer, skips the write rather than throwing.
                    var fileSyncStatusTracer = fileSyncClient?.FileSyncStatus?.FileSyncStatusTracer;
                    if (fileSyncStatusTracer != null)
                    {
                        // A null snapshot becomes an empty string, so the file is still created
                        // but left empty.
                        var serializedText = await fileSyncStatusTracer.TakeSnapShot().ConfigureAwait(false) ?? string.Empty;
                        // A synchronous write inside the async method. An invalid or inaccessible
                        // FilePath throws and is caught below, so Result stays empty.
                        File.WriteAllText(requestDTO.FilePath, serializedText);
                    }
                    // Set after the write, so it is only reached when the write succeeded or no
                    // tracer existed.
                    resultDTO.Result = "Success";
                }
                else
                {
                    logger.Debug(
                        $"FileSyncService_Server - WriteOutGetLocalChangesPipelineDiagnostics(), fileSyncClient == null"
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
    /// Names the user and the target file path. An empty FilePath makes WriteAllText throw.
    /// </summary>
    public class SaveFileSyncStatusTracerRequestDTO
    {
        public Guid ClientDeviceUserID { get; set; } = Guid.Empty;

        public string FilePath { get; set; } = string.Empty;
    }
    /// <summary>
    /// An empty string means no client was found or saving failed. "Success" means otherwise.
    /// </summary>
    public class SaveFileSyncStatusTracerResultDTO
    {
        public string Result { get; set; } = "";
    }
}
