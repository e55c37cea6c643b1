/*
 * Request that names one model by its path.
 */
namespace CropRecordsPCL.Sync.CropRecordsServerSync.ElnoRexAIModel.Admin_GetElnoRexAIModels
{
    public class GetElnoRexAIModel_RequestDTO
    {
        public string ModelPath { get; set; } = string.Empty;
    }
}
