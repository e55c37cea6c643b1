/*
 * Restarts the hosting Windows service by launching a batch file that sits beside the application.
 * It only does this when the process was started as a Windows service. Every step is logged at
 * error level, including normal progress. The request is deserialized, but its ExecutingDirectory
 * is not read.
 */
using Newtonsoft.Json;
using NLog;
using System;
using System.Collections.Concurrent;
using System.Diagnostics;
using System.IO;
using System.Security.AccessControl;

namespace CropRecordsClientDB_Standard.FileSyncService.FileSyncServiceMessages
{
    [CropRecordsPCL.SRDISingleton]
    public class RestartServiceHandler
    {
        public string ProcessMessage_RestartService(
            string request,
            bool inAppOnly,
            bool startedFromWindowsService
        )
        {
            var requestDTO = JsonConvert.DeserializeObject<RestartServiceRequestDTO>(request);

            var resultDTO = new RestartServiceResultDTO();

            var logger = LogManager.GetCurrentClassLogger();
            try
            {
                logger.Error($"ProcessMessage_RestartService Starting");

                // When the process is not running as a service, returns Succeeded = false without
                // trying anything.
                if (!startedFromWindowsService)
                {
                    logger.Error($"ProcessMessage_RestartService !startedFromWindowsService");
                    return JsonConvert.SerializeObject(resultDTO);
                }

                // The batch file is looked up in AppContext.BaseDirectory. If it is missing, the
                // handler also returns false.
                var batFilePath = Path.Combine(AppContext.BaseDirectory, "JalmeDorWindowsServiceRestarter.bat");
                if (!File.Exists(batFilePath))
                {
                    logger.Error($"ProcessMessage_RestartService could not find {batFilePath}");
                    return JsonConvert.SerializeObject(resultDTO);
                }

                logger.Error($"ProcessMessage_RestartService found {batFilePath}");

                // Runs the batch file directly, without the shell and with no console window.
                var startinfo = new ProcessStartInfo(batFilePath);
                startinfo.CreateNoWindow = true;
                startinfo.UseShellExecute = false;
                // Process.Start does not wait for the batch file to finish, so success only means
                // the file was started.
                Process.Start(startinfo);

                resultDTO.Succeeded = true;
            }
            catch (Exception e)
            {
                logger.Error($"ProcessMessage_RestartService Error {e}");
                resultDTO.Succeeded = false;
            }

            return JsonConvert.SerializeObject(resultDTO);
        }
    }
}
