/*
 * Result DTO that specializes BaseResultDTO for a sequence of QualeVexProcessingRequestDto and
 * adds only an empty constructor.
 */
using CropRecordsPCL.Models.QualeVex;

namespace CropRecordsPCL.ServerConnection.QualeVex;

public class QualeVexProcessingRequestResultDTO : BaseResultDTO<IEnumerable<QualeVexProcessingRequestDto>>
{
    public QualeVexProcessingRequestResultDTO()
    {
    }
}
