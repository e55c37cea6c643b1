/*
 * Result wrapping a list of ElnoRexImageProcessingRequestsDto, whose type comes from the
 * CropRecordsPCL.ServerConnection.ElnoRexImageProcessingRequests namespace rather than this one.
 */
using System.Collections.Generic;
using CropRecordsPCL.ServerConnection.ElnoRexImageProcessingRequests;

namespace CropRecordsPCL.ServerConnection.ElnoRex.ElnoRexImageProcessingRequests;

public class GetElnoRexImageProcessingRequestsByElnoRexImageIdResultDto : BaseResultDTO<List<ElnoRexImageProcessingRequestsDto>>
{
}
