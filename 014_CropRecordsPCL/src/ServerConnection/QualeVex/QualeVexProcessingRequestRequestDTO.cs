/*
 * Processing request that inherits Action from BaseRequestDTO and carries planting, field and
 * config ids, a typed request object and a type string.
 */
using CropRecordsPCL.Enums;
using CropRecordsPCL.Models.QualeVex;

namespace CropRecordsPCL.ServerConnection.QualeVex;

public class QualeVexProcessingRequestRequestDTO : BaseRequestDTO
{
    public Guid CropPlantingID;

    public Guid FieldID;

    public QualeVexRequestV1 RequestJson;

    public string RequestType;

    public Guid QualeVexConfigId;

    public QualeVexProcessingRequestRequestDTO()
    {
    }
}
