/*
 * Sends a sensor device update to the server. UpdateSensorByIdAsync wraps the device DTO in
 * UpdateSensorRequestDTO, passes it to SimpleServerRequest, and returns the result, or null when
 * the request reports failure. The request exposes the device through the
 * IQualeVexIOTDeviceProperties interface, which defaults to an empty QualeVexIOTDeviceDto.
 */
using CropRecordsPCL.Models.QualeVex.QualeVexIOT;

namespace CropRecordsPCL.ServerConnection.QualeVexAdminServerRequests.QualeVexIOT.QualeVexDigitalMatterIOT;

public static class UpdateSensor
{
	public static async Task<UpdateSensorResultDTO?> UpdateSensorByIdAsync(this MELLAREXServerConnection serverConnection, QualeVexIOTDeviceDto qualeVexIOTDeviceDto)
	{
		UpdateSensorRequestDTO requestDTO = new UpdateSensorRequestDTO() 
		{ 
			QualeVexIOTDevice = qualeVexIOTDeviceDto 
		};

    var serverRequestResult = await serverConnection.SimpleServerRequest<UpdateSensorRequestDTO, UpdateSensorResultDTO>(requestDTO).ConfigureAwait(false);

		return serverRequestResult is { Success: false }
			? null
			: serverRequestResult.Result;
	}
}

public class UpdateSensorRequestDTO : BaseRequestDTO
{
	public IQualeVexIOTDeviceProperties QualeVexIOTDevice { get; set; } = new QualeVexIOTDeviceDto();
}

public class UpdateSensorResultDTO : BaseResultDTO<UpdateSensorResultDTO>
{
}
