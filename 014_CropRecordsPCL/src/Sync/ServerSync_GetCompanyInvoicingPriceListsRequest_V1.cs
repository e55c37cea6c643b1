/*
 * Request that carries only the CompanyID whose invoicing price lists are wanted; the ID stays
 * Guid.Empty unless set.
 */
using NodaTime;
using Newtonsoft.Json;

namespace CropRecordsPCL.Sync
{
#pragma warning disable CS1591, SYSLIB0050

	[JsonObject(MemberSerialization.OptIn)]
	public class ServerSync_GetCompanyInvoicingPriceListsRequest_V1
	{
		[JsonProperty()]
		public System.Guid CompanyID { get; set; } = System.Guid.Empty;
	}


#pragma warning restore CS1591, SYSLIB0050
}
