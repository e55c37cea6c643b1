/*
 * Carries the fields of an admin edit and the server's answer, which can include the edited
 * record.
 */
using CropRecordsPCL.Sync;

namespace CropRecordsPCL.ServerConnection
{
    public class AdminEditElnoRexRequestDTO
    {
        public int AverageSeedingDateMonth { get; set; }
        public int AverageSeedingDateDay { get; set; }
        public int DaysUntilFiftyPercentCover { get; set; }
        public string ElnoRexName { get; set; } = string.Empty;
        public Guid OwnedByCompanyID { get; set; } = Guid.Empty;
        public string Notes { get; set; } = string.Empty;
        /// <summary>
        /// Defaults to true, but AdminEditElnoRex always assigns this from its argument, so a null
        /// argument replaces the default.
        /// </summary>
        public bool? Enabled { get; set; } = true;
    }

    public class AdminEditElnoRexResultDTO
    {
        public bool Errors { get; set; }
        public bool Success { get; set; }
        public ServerSync_Admin_GetElnoRexs_ElnoRex_Result_V1? ElnoRex { get; set; }
    }
}
