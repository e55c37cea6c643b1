/*
 * Retrieves the history of one field from the server: its name, the file-sync topic it is tied to,
 * the recorded operations on that topic and its scheduler configuration. The request names the
 * field together with its farm and company, all as Guids, and the method returns null when Success
 * is false. The DTOs initialize Guids to Guid.Empty, strings to empty and nested objects and lists
 * to new instances, so a freshly constructed instance has no null strings, lists or config.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace CropRecordsPCL.ServerConnection
{
    public static class QualeVexAdminGetFieldHistory
    {
        public static async Task<QualeVexAdminGetFieldHistoryResultDTO> GetQualeVexAdminFieldHistory(this MELLAREXServerConnection serverConnection, Guid fieldID, Guid farmID, Guid companyID)
        {
            var ExecutingRequest = new QualeVexAdminGetFieldHistoryRequestDTO
            {
                FieldID = fieldID,
                FarmID = farmID,
                CompanyID = companyID
            };

            var ExecutingResult = await serverConnection.SimpleServerRequest<QualeVexAdminGetFieldHistoryRequestDTO, QualeVexAdminGetFieldHistoryResultDTO>(ExecutingRequest).ConfigureAwait(false);

            if (ExecutingResult.Success == false)
            {
                return null;
            }

            var ExecutingReturnResult = ExecutingResult.Result;

            return ExecutingReturnResult;
        }
    }

    public class QualeVexAdminGetFieldHistoryRequestDTO
    {
        /// <summary>
        /// The method sets all three ids from its arguments; these Guid.Empty defaults only matter
        /// when the DTO is built elsewhere.
        /// </summary>
        public Guid FieldID { get; set; } = Guid.Empty;
        public Guid FarmID { get; set; } = Guid.Empty;
        public Guid CompanyID { get; set; } = Guid.Empty;
    }

    public class QualeVexAdminGetFieldHistoryResultDTO
    {
        public Guid FieldID { get; set; } = Guid.Empty;
        public string FieldName { get; set; } = "";
        public Guid FileSyncTopicID { get; set; } = Guid.Empty;
        public List<QualeVexAdminGetFieldHistoryResult_FileSyncTopicHistory_DTO> FileSyncTopicHistories { get; set; } = new List<QualeVexAdminGetFieldHistoryResult_FileSyncTopicHistory_DTO>();
        /// <summary>
        /// Starts as a new config instance, so Disabled reads false and both tick values read 0
        /// until the reply fills them.
        /// </summary>
        public QualeVexAdminGetFieldHistoryResult_FieldSchedulerConfig_DTO FieldSchedulerConfig { get; set; } = new QualeVexAdminGetFieldHistoryResult_FieldSchedulerConfig_DTO();
    }
    public class QualeVexAdminGetFieldHistoryResult_FieldSchedulerConfig_DTO
    {
        public bool Disabled { get; set; } = false;
        /// <summary>
        /// Both timestamps are stored as raw long values with 0 as the initial value.
        /// </summary>
        public long LastTimeAuthCheckedTicks { get; set; } = 0;
        public long LastTimeAuthCheckSucceededTicks { get; set; } = 0;
    }
    public class QualeVexAdminGetFieldHistoryResult_FileSyncTopicHistory_DTO
    {
        public Guid FileSyncTopicHistoryID { get; set; } = Guid.Empty;
        public string Operation { get; set; } = "";
        public Guid ContactID { get; set; } = Guid.Empty;
        public string ContactName { get; set; } = "";
        /// <summary>
        /// OpTimeStamp, DateChangedTicks, DateCreatedTicks and FileSize have no initializer, so
        /// they start at 0 like the other longs here.
        /// </summary>
        public long OpTimeStamp { get; set; }
        public bool Active { get; set; }

        public string FileName { get; set; } = "";
        public string FilePath { get; set; } = "";
        public long DateChangedTicks { get; set; }
        public long DateCreatedTicks { get; set; }
        public long FileSize { get; set; }
        public string Sha1Checksum { get; set; } = "";
        public bool IsDirectory { get; set; }
        public bool NeedsFinalized { get; set; }
        public Guid PreviousFileSyncTopicHistoryID { get; set; } = Guid.Empty;
        public Guid OpGroup { get; set; } = Guid.Empty;
        public Guid ClientDeviceID { get; set; } = Guid.Empty;
        public string OpDiagnostics { get; set; } = "";
    }
}
