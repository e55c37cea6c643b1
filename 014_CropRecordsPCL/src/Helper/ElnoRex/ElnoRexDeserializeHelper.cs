/*
 * Turns a stored processing-result JSON string into an ElnorexProcessImageResultMessage. Both
 * public overloads and DeserializeResultJson send their string to the one private Deserialize, so
 * they all handle blank input the same way.
 */
using CropRecordsPCL.Models.ElnoRex;
using CropRecordsPCL.Sync;
using Newtonsoft.Json;

namespace CropRecordsPCL.Helper.ElnoRex;

public static class ElnoRexDeserializeHelper
{
	/// <summary>
	/// Deserializes ServerSync_ElnoRex_ImageProcessingResults_Result_V1.ResultJson into a ElnorexProcessImageResultMessage.
	/// </summary>
	public static ElnorexProcessImageResultMessage? DeserializeElnoRexImageProcessingResult(ServerSync_ElnoRex_ImageProcessingResults_Result_V1 imageResult)
	{
		return Deserialize(imageResult.ResultJson);
	}

	/// <summary>
	/// Deserializes ElnoRexImageProcessingRequestModel.ResultJson into a ElnorexProcessImageResultMessage.
	/// </summary>
	public static ElnorexProcessImageResultMessage? DeserializeElnoRexImageProcessingResult(ElnoRexImageProcessingRequestModel imageResult)
	{
		return Deserialize(imageResult.ResultJson);
	}

	/// <summary>
	/// Deserializes a result json string into a ElnorexProcessImageResultMessage.
	/// </summary>
	public static ElnorexProcessImageResultMessage? DeserializeResultJson(string resultJson)
	{
		return Deserialize(resultJson);
	}
	
	private static ElnorexProcessImageResultMessage? Deserialize(string resultJson)
	{
		// Null, empty or whitespace-only JSON gives null rather than an exception, so callers must
		// always check for a null result.
		if (!string.IsNullOrWhiteSpace(resultJson))
		{
			// Malformed JSON is not caught here, so Json.NET's exception reaches the caller.
			return JsonConvert.DeserializeObject<ElnorexProcessImageResultMessage>(resultJson);
		}
		return null;
	}
}
