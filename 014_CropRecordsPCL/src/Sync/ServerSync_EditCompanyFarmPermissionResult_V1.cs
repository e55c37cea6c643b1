/*
 * JSON reply to a company farm permission edit; only Success is serialized, and it stays false
 * unless set.
 */
using Newtonsoft.Json;

namespace CropRecordsPCL.Sync
{
#pragma warning disable CS1591, SYSLIB0050


	[JsonObject(MemberSerialization.OptIn)]
	public class ServerSync_EditCompanyFarmPermissionResult_V1
	{
		[JsonProperty()]
		public bool Success { get; set; } = false;
	}
#pragma warning restore CS1591, SYSLIB0050
}
