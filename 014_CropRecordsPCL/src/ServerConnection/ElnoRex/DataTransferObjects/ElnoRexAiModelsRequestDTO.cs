/*
 * Request carrying one AI model on top of the common request base.
 */
using CropRecordsPCL.Models.ElnoRex;

namespace CropRecordsPCL.ServerConnection.ElnoRex.DataTransferObjects
{
    public class ElnoRexAiModelsRequestDTO : BaseRequestDTO
    {
        public ElnoRexAiModel AiModel;
    }
}
