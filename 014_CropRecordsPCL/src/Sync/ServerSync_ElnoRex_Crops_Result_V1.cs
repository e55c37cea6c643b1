/*
 * A single crop entry in the GetCrops reply, holding just a CropName string.
 */
using Newtonsoft.Json;

namespace CropRecordsPCL.Sync;

[JsonObject(MemberSerialization.OptOut)]
public class ServerSync_ElnoRex_Crops_Result_V1
{
	[JsonProperty]
	public string CropName { get; set; } = string.Empty;
}
