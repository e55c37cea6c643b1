/*
 * Admin request carrying one count, QuantityToAdd, which is zero unless set.
 */
using Newtonsoft.Json;

namespace CropRecordsPCL.Sync;

[JsonObject(MemberSerialization.OptOut)]
public class ServerSync_Admin_AddElnoRexs_Request_V1
{
	[JsonProperty]
	public int QuantityToAdd { get; set; } = 0;
}
