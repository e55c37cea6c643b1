/*
 * Image query reply: a Success flag and a list of ServerSync_ElnoRex_Image_Result_V1, empty by
 * default.
 */
using System.Collections.Generic;
using Newtonsoft.Json;

namespace CropRecordsPCL.Sync;


[JsonObject(MemberSerialization.OptOut)]
public class ServerSync_ElnoRex_GetImages_Result_V1
{
	[JsonProperty]
	public bool Success { get; set; }
	[JsonProperty]
	public List<ServerSync_ElnoRex_Image_Result_V1> ElnoRexImages { get; set; } = [];
}
