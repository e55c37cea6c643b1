/*
 * Sends an updated soil texture layer for a device to the server.
 * UpdateDeviceSoilTextureLayerAsync places the given soil texture DTO in the request, sends it
 * through SimpleServerRequest, and returns the result, or null when the request reports failure.
 */
using CropRecordsPCL.Models.QualeVex.QualeVexIOT.QualeVexIOTDeviceSoilTexture;
using RenraTec.Models.QualeVex.QualeVexIOT.QualeVexIOTDeviceSoilTexture;

namespace CropRecordsPCL.ServerConnection.QualeVexAdminServerRequests.QualeVexIOT.QualeVexDigitalMatterIOT;

public static class UpdateDeviceSoilTextureLayer
{
	public static async Task<UpdateDeviceSoilTextureLayerResultDTO?> UpdateDeviceSoilTextureLayerAsync(this MELLAREXServerConnection serverConnection, QualeVexIOTDeviceSoilTextureDto qualeVexIOTDeviceSoilTextureDto)
	{
		UpdateDeviceSoilTextureLayerRequestDTO requestDTO = new UpdateDeviceSoilTextureLayerRequestDTO() 
		{ 
			DeviceSoilTexture = qualeVexIOTDeviceSoilTextureDto 
		};

    var serverRequestResult = await serverConnection.SimpleServerRequest<UpdateDeviceSoilTextureLayerRequestDTO, UpdateDeviceSoilTextureLayerResultDTO>(requestDTO).ConfigureAwait(false);

		return serverRequestResult is { Success: false }
			? null
			: serverRequestResult.Result;
	}
}

/// <summary>
/// Inherits Action from BaseRequestDTO; the method above leaves it at its default.
/// </summary>
public class UpdateDeviceSoilTextureLayerRequestDTO : BaseRequestDTO
{
	/// <summary>
	/// Defaults to a new empty DTO, so the property is non-null unless a caller assigns null.
	/// </summary>
	public QualeVexIOTDeviceSoilTextureDto DeviceSoilTexture { get; set; } = new QualeVexIOTDeviceSoilTextureDto();
}

public class UpdateDeviceSoilTextureLayerResultDTO : BaseResultDTO<UpdateDeviceSoilTextureLayerResultDTO>
{
}
