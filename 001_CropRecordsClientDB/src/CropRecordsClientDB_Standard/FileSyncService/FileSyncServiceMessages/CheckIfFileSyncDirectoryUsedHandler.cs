/*
 * Answers a directory-in-use query. The JSON request names a root directory, FileSyncGlobal
 * decides whether it is used, and the reply is the boolean wrapped in a JSON object. If the check
 * throws, the error is logged and the reply still goes out with Result false.
 */
using CropRecordsClientDB;
using CropRecordsPCL;
using CropRecordsPCL.Models;
using Newtonsoft.Json;
using NLog;
using NLog.LayoutRenderers.Wrappers;
using System;

namespace CropRecordsClientDB_Standard.FileSyncService.FileSyncServiceMessages
{
    [SRDISingleton]
    public class CheckIfFileSyncDirectoryUsedHandler
    {
        FileSyncGlobal _fileSyncGlobal;

        public CheckIfFileSyncDirectoryUsedHandler(FileSyncGlobal fileSyncGlobal)
        {
            _fileSyncGlobal = fileSyncGlobal;
        }

        public string ProcessMessage_CheckIfFileSyncDirectoryUsed(string request, bool inAppOnly, bool startedFromWindowsService)
        {
            // Parsing sits outside the try, so malformed JSON throws to the caller; a literal null
            // payload yields a null message, and the exception from using it below is caught.
            var message = JsonConvert.DeserializeObject<CheckIfFileSyncDirectoryUsedRequestDTO>(request);
            var retVal = new CheckIfFileSyncDirectoryUsedResultDTO();

            var logger = LogManager.GetCurrentClassLogger();

            try
            {
                retVal.Result = _fileSyncGlobal.CheckIfFileSyncDirectoryUsed(message.FileSyncRootDirectory);
            }
            catch (Exception ex)
            {
                logger.Error(ex.ToString());
            }

            return JsonConvert.SerializeObject(retVal);
        }
    }

    public class CheckIfFileSyncDirectoryUsedRequestDTO
    {
        public string FileSyncRootDirectory { get; set; } = string.Empty;
    }

    public class CheckIfFileSyncDirectoryUsedResultDTO
    {
        public bool Result { get; set; }
    }
}
