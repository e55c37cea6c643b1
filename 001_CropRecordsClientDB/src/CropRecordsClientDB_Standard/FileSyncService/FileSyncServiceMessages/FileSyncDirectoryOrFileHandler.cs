/*
 * Starts file sync for one directory or file path that arrives in a JSON request. The path is
 * wrapped in FilePathApp on the calling thread. A background task then asks FileSyncGlobal which
 * client and topics own that path and starts syncing only those topics. The reply is sent without
 * waiting for the task and is an unset FileSyncDirectoryOrFileResultDTO, so the caller learns
 * nothing about the outcome. Exceptions are logged, except those from deserialization, which
 * happens outside the try.
 */
using CropRecordsClientDB;
using CropRecordsPCL.Models;
using Newtonsoft.Json;
using NLog;
using System;
using System.Threading.Tasks;

namespace CropRecordsClientDB_Standard.FileSyncService.FileSyncServiceMessages
{
    [CropRecordsPCL.SRDISingleton]
    public class FileSyncDirectoryOrFileHandler
    {
        private FileSyncGlobal fileSyncGlobal;
        public FileSyncDirectoryOrFileHandler(FileSyncGlobal fileSyncGlobal)
        {
            this.fileSyncGlobal = fileSyncGlobal;
        }

        public async Task<string> ProcessMessage_FileSyncDirectoryOrFile(
            string request,
            bool inAppOnly,
            bool startedFromWindowsService
        )
        {
            var requestDTO = JsonConvert.DeserializeObject<FileSyncDirectoryOrFileRequestDTO>(request);

            var resultDTO = new FileSyncDirectoryOrFileResultDTO();

            var logger = LogManager.GetCurrentClassLogger();

            try
            {
                logger.Debug(
                    $"FileSyncDirectoryOrFileHandler - ProcessMessage_FileSyncDirectoryOrFile() {requestDTO.Path}"
                );
                // Built before the task starts. If FilePathApp throws, the outer catch logs it and
                // no sync is launched.
                var path = new FilePathApp(requestDTO.Path);

                // The task is discarded rather than awaited. The method returns immediately, and
                // errors inside the task are only logged.
                _ = Task.Run(
                    async () =>
                    {
                        try
                        {
                            logger.Debug(
                                $"FileSyncDirectoryOrFileHandler - ProcessMessage_FileSyncDirectoryOrFile()"
                            );

                            var getFileSyncClientAndTopicForPathResult = await fileSyncGlobal.GetFileSyncClientAndTopicForPath(path).ConfigureAwait(false);

                            // Both a client and its topics must be found. If either is null, the
                            // path is treated as belonging to no sync topic and is only logged.
                            if (getFileSyncClientAndTopicForPathResult.FileSyncClient != null && getFileSyncClientAndTopicForPathResult.FileSyncTopics != null)
                            {
                                logger.Debug(
                                    $"FileSyncDirectoryOrFileHandler - FileSyncClient.StartFileSync {getFileSyncClientAndTopicForPathResult.FileSyncClient.ClientDeviceUserID}"
                                );
                                // Passes the topics matched for this path. StartSynchingHandler
                                // passes null here instead.
                                await getFileSyncClientAndTopicForPathResult.FileSyncClient.StartFileSync(getFileSyncClientAndTopicForPathResult.FileSyncTopics, null).ConfigureAwait(false);
                            }
                            else
                            {
                                logger.Debug(
                                    $"FileSyncService_Server - FileSyncDirectoryOrFile(), no file sync topic found for path={path}"
                                );
                            }
                        }
                        catch (Exception yy)
                        {
                            logger.Error(yy.ToString());
                        }
                    }
                );
            }
            catch (Exception e)
            {
                logger.Error(e.ToString());
            }

            return JsonConvert.SerializeObject(resultDTO);
        }
    }
}
