/*
 * Request listing ElnoRex image ids. The list starts empty rather than null, so callers can add
 * ids to it directly.
 */
using System;
using System.Collections.Generic;

namespace CropRecordsPCL.ServerConnection.ElnoRex.ElnoRexImageProcessingRequests;

public class GetElnoRexImageProcessingRequestsByElnoRexImageIdRequestDto
{
    public List<Guid> ElnoRexImageIds { get; set; } = new List<Guid>();
}
