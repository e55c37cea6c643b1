/*
 * Image count reply; the count is a long and stays zero until set.
 */
using Newtonsoft.Json;

namespace CropRecordsPCL.Sync;

[JsonObject(MemberSerialization.OptOut)]
public class ServerSync_ElnoRex_GetImagesCount_Result_V1
{
	[JsonProperty]
	public bool Success { get; set; } = false;
	[JsonProperty]
	public long ElnoRexImagesCount { get; set; } = 0;
}
