/*
 * Batch lookup of processing requests for several image ids in one call. The ids go into the
 * request DTO, SimpleServerRequest sends it, and the method returns the server's result DTO, or
 * null when the request reports failure.
 */
using CropRecordsPCL.ServerConnection.ElnoRex.ElnoRexImageProcessingRequests;

namespace CropRecordsPCL.ServerConnection.ElnoRexImageProcessingRequests;

public static class GetElnoRexImageProcessingRequestsByElnoRexImageIdRequest
{
	
	public static async Task<GetElnoRexImageProcessingRequestsByElnoRexImageIdResultDto?> GetElnoRexImageProcessingRequestsByElnoRexImageId(this MELLAREXServerConnection serverConnection, List<Guid> elnoRexImageIds)
	{
		GetElnoRexImageProcessingRequestsByElnoRexImageIdRequestDto requestDto = new GetElnoRexImageProcessingRequestsByElnoRexImageIdRequestDto()
		{
			ElnoRexImageIds = elnoRexImageIds
		};
    var serverRequestResult = await serverConnection.SimpleServerRequest<GetElnoRexImageProcessingRequestsByElnoRexImageIdRequestDto, GetElnoRexImageProcessingRequestsByElnoRexImageIdResultDto>(requestDto).ConfigureAwait(false);

		return serverRequestResult is { Success: false }
			? null
			: serverRequestResult.Result;
	}
}
