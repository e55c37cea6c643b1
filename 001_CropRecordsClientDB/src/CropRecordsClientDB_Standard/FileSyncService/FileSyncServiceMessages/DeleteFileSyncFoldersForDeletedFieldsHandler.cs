/*
 * Handles a JSON request to delete the file sync files left behind by a farm's deleted fields. The
 * request is deserialized and the deletion starts on a background task, and a serialized result is
 * returned at once. The result holds a new request Guid when the task was launched. It holds
 * Guid.Empty when FarmID is empty or when setup threw. The background task gets the user's file
 * sync client from the shared FileSyncGlobal, unlocks the topic directories, deletes the files and
 * then locks the directories again. Its failures are only logged.
 */
using CropRecordsClientDB;
using CropRecordsPCL.FileSync;
using CropRecordsPCL.Models;
using CropRecordsPCL.Models.FileSync;
using Newtonsoft.Json;
using NLog;
using System;
using System.Collections.Concurrent;
using System.Threading.Tasks;

namespace CropRecordsClientDB_Standard.FileSyncService.FileSyncServiceMessages
{
    public class DeleteFileSyncFoldersForDeletedFieldsHandler
    {
        private FileSyncGlobal fileSyncGlobal;
        private IClientDeviceUserLoginSettings clientDeviceUserLoginSettings;
        public DeleteFileSyncFoldersForDeletedFieldsHandler(FileSyncGlobal fileSyncGlobal, IClientDeviceUserLoginSettings clientDeviceUserLoginSettings)
        {
            this.fileSyncGlobal = fileSyncGlobal;
            this.clientDeviceUserLoginSettings = clientDeviceUserLoginSettings;
        }

        /// <summary>
        /// Returns before the deletion finishes, so the reply only says whether the work was
        /// launched.
        /// </summary>
        public string ProcessMessage_DeleteFileSyncFoldersForDeletedFields(
            string request,
            bool inAppOnly,
            bool startedFromWindowsService
        )
        {
            // Deserialization is outside the try, so malformed JSON throws to the caller instead
            // of being logged.
            var requestDTO = JsonConvert.DeserializeObject<DeleteFileSyncFoldersForDeletedFieldsRequestDTO>(request);

            var resultDTO = new DeleteFileSyncFoldersForDeletedFieldsResultDTO();

            // Copied into Result once the background task has been queued.
            var requestID = Guid.NewGuid();

            var logger = LogManager.GetCurrentClassLogger();
            try
            {
                this.TryDeleteFileSyncFoldersForDeletedFields(
                    inAppOnly,
                    startedFromWindowsService,
                    requestDTO,
                    logger,
                    resultDTO,
                    requestID
                );
            }
            catch (Exception e)
            {
                logger.Error(e.ToString());
            }

            return JsonConvert.SerializeObject(resultDTO);
        }

        private void
        TryDeleteFileSyncFoldersForDeletedFields(
            bool inAppOnly,
            bool startedFromWindowsService,
            DeleteFileSyncFoldersForDeletedFieldsRequestDTO requestDTO,
            Logger logger,
            DeleteFileSyncFoldersForDeletedFieldsResultDTO resultDTO,
            Guid requestID
        )
        {
            // Reset first so that an early return, or an exception before the end, leaves Result
            // as Guid.Empty. For example, a null requestDTO throws on the next line and the caller
            // receives Guid.Empty.
            resultDTO.Result = Guid.Empty;

            if (requestDTO.FarmID == Guid.Empty)
            {
                return;
            }
            // The task is not awaited. Exceptions inside it are caught and logged there and never
            // reach the caller.
            Task.Run(
                async () =>
                {
                    try
                    {
                        logger.Debug(
                            $"DeleteFileSyncFoldersForDeletedFieldsHandler - ProcessMessage_DeleteFileSyncFoldersForDeletedFields()"
                        );

                        var fileSyncClient = await fileSyncGlobal.GetFileSyncClient(
                                requestDTO.ClientDeviceUserID,
                                inAppOnly,
                                startedFromWindowsService,
                                this.clientDeviceUserLoginSettings
                            )
                            .ConfigureAwait(false);


                        // When no client is found, the task logs this and ends without touching
                        // any directories.
                        if (fileSyncClient == null)
                        {
                            logger.Debug(
                                $"DeleteFileSyncFoldersForDeletedFieldsHandler - ProcessMessage_DeleteFileSyncFoldersForDeletedFields(), fileSyncClient == null"
                            );

                            return;
                        }

                        // The directories are unlocked before the deletion and locked again
                        // afterwards. If the deletion throws, control jumps to the catch below and
                        // the relock call is not reached.
                        fileSyncClient.UnLockFileSyncTopicDirectories();

                        await fileSyncClient.CrFileSyncClientDeleteFileSyncFilesForDeletedField.DeleteFileSyncFilesForDeletedField(requestDTO.FarmID);

                        await fileSyncClient.LockFileSyncTopicDirectoriesWithTiming()
                            .ConfigureAwait(false);
                    }
                    catch (Exception e)
                    {
                        logger.Error(e.ToString());
                    }
                }
            );

            // Reached as soon as the task is queued, whether or not a client is later found.
            resultDTO.Result = requestID;
        }
    }
}
