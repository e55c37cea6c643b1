/*
 * Carries one company invoice record as a JSON sync payload. Because the class opts in to
 * serialization, only the members marked [JsonProperty] are written or read. RowID has no such
 * mark, so it never appears in the JSON; it reads and writes CompanyInvoiceID, and setting either
 * one changes both.
 */
using CropRecordsPCL.Models;
using CropRecordsPCL.Sync;
using Newtonsoft.Json;
using System;

namespace CropRecordsPCL.Sync
{
	[JsonObject(MemberSerialization.OptIn)]
	public class Obj_CompanyInvoice_V1 : ISyncObject
	{
		[JsonProperty()]
		public Guid CompanyInvoiceID { get; set; } = Guid.Empty;

		[JsonProperty()]
		public Guid CompanyID { get; set; } = Guid.Empty;

		[JsonProperty()]
		public Guid GrowerID { get; set; } = Guid.Empty;

		/// <summary>
		/// InvoiceJSON is serialized as an ordinary string value, so any JSON text it holds is
		/// escaped inside the payload rather than nested as objects. It defaults to "".
		/// </summary>
		[JsonProperty()]
		public string InvoiceJSON { get; set; } = "";

        [JsonProperty()]
        public long InvoiceDateTicks { get; set; } = 0;

        [JsonProperty()]
        public string InvoiceDescription { get; set; } = "";
        [JsonProperty()]
        public string InvoiceType { get; set; } = "";

        [JsonProperty()]
        public string Season { get; set; } = "";

        [JsonProperty()]
        public bool Released { get; set; } = false;

        public Guid RowID { get { return CompanyInvoiceID; } set { CompanyInvoiceID = value; } }


	}
}
