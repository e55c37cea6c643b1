/*
 * Request carrying one detection type on top of the common request base fields.
 */
using CropRecordsPCL.Models.ElnoRex;

namespace CropRecordsPCL.ServerConnection.ElnoRex.DataTransferObjects
{
    public class ElnoRexDetectionTypesRequestDTO : BaseRequestDTO
    {
        public ElnoRexDetectionType DetectionType;
    }
}
