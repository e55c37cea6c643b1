/*
 * Map entry that adds a Crop string to every ServerSync_ElnoRex_Map_V1 property.
 */
using Newtonsoft.Json;

namespace CropRecordsPCL.Sync;

[JsonObject(MemberSerialization.OptOut)]
public class ServerSync_ElnoRex_MapWithCrop_V1 : ServerSync_ElnoRex_Map_V1
{
	[JsonProperty]
	public string Crop { get; set; } = string.Empty;
}
