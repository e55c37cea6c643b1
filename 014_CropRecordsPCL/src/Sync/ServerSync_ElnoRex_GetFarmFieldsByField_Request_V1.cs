/*
 * Request by field IDs; FieldIDs starts null, so callers must assign a list.
 */
using System;
using System.Collections.Generic;
using Newtonsoft.Json;

namespace CropRecordsPCL.Sync;

[JsonObject(MemberSerialization.OptOut)]
public class ServerSync_ElnoRex_GetFarmFieldsByField_Request_V1
{
	[JsonProperty]
	public List<Guid> FieldIDs { get; set; } = null!;
}
