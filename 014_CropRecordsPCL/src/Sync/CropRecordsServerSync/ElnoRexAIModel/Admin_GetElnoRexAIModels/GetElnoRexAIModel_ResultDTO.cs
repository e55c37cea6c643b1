/*
 * Result of fetching one model, with its success flag.
 */
namespace CropRecordsPCL.Sync.CropRecordsServerSync.ElnoRexAIModel.Admin_GetElnoRexAIModels
{
    public class GetElnoRexAIModel_ResultDTO
    {
        public bool Success { get; set; }
        public ElnoRexAIModel_DTO ElnoRexAIModels { get; set; } = new ElnoRexAIModel_DTO();
    }
}
