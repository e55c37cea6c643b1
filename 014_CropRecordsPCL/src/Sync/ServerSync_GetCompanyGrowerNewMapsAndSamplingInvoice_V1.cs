/*
 * Request and a nested reply for a grower's invoice. The request names the company, grower and
 * season, and the reply holds farms, each with fields, and each field with owners. Unlike the
 * other sync types, these classes have no [JsonObject(MemberSerialization.OptIn)], so Newtonsoft
 * serializes every public property and public field. Every list starts empty and every string
 * starts as "".
 */
using Newtonsoft.Json;

namespace CropRecordsPCL.Sync
{
#pragma warning disable CS1591, SYSLIB0050

	public class ServerSync_GetCompanyGrowerNewMapsAndSamplingInvoiceRequest_V1
	{
		public Guid CompanyID { get; set; } = Guid.Empty;
		public Guid GrowerID { get; set; } = Guid.Empty;
		/// <summary>
		/// Season is a free string and is sent as "" if unset.
		/// </summary>
		public string Season { get; set; } = "";
	}
	public class ServerSync_GetCompanyGrowerNewMapsAndSamplingInvoiceResult_V1
	{
		public List<ServerSync_GetCompanyGrowerNewMapsAndSamplingInvoiceResult_Farm_V1> Farms { get; set; } = new List<ServerSync_GetCompanyGrowerNewMapsAndSamplingInvoiceResult_Farm_V1>();
	}
	public class ServerSync_GetCompanyGrowerNewMapsAndSamplingInvoiceResult_Farm_V1
	{
		public Guid FarmID { get; set; } = Guid.Empty;
		public string FarmName { get; set; } = "";
		/// <summary>
		/// Each farm owns its list of fields, and each field owns its list of owners, so the whole
		/// tree serializes as one nested object.
		/// </summary>
		public List<ServerSync_GetCompanyGrowerNewMapsAndSamplingInvoiceResult_Farm_Field_V1> Fields { get; set; } = new List<ServerSync_GetCompanyGrowerNewMapsAndSamplingInvoiceResult_Farm_Field_V1>();
	}
	public class ServerSync_GetCompanyGrowerNewMapsAndSamplingInvoiceResult_Farm_Field_V1
	{
		public Guid FieldID { get; set; } = Guid.Empty;
		public string FieldName { get; set; } = "";
		/// <summary>
		/// AcresGPS is a double and is 0 unless set.
		/// </summary>
		public double AcresGPS { get; set; } = 0;
		public bool FirstYearVR { get; set; } = false;
		/// <summary>
		/// BillableNutrients is a list of plain strings with no fixed set of values enforced here.
		/// </summary>
		public List<string> BillableNutrients { get; set; } = new List<string>();
		/// <summary>
		/// Each Needs flag pairs with a flag of the same stem: SwatMapsCreated, Mapped,
		/// GroundTruthed and Sampled. All of these flags start false.
		/// </summary>
		public bool NeedsSwatMapsCreated { get; set; } = false;
		public bool SwatMapsCreated { get; set; } = false;
		public string InvoicingNotes { get; set; } = "";
		public bool NeedsMapped { get; set; } = false;
		public bool Mapped { get; set; } = false;
		public bool NeedsGroundTruthed { get; set; } = false;
		public bool GroundTruthed { get; set; } = false;
		public bool MappedWithLorbeBexOnFarmersEquipment { get; set; } = false;
		public bool NeedsSampled { get; set; } = false;
		public bool Sampled { get; set; } = false;
		public bool VRandFertilityPlans { get; set; } = false;
		/// <summary>
		/// FieldOwners is a public field, not a property. It is still serialized, because these
		/// classes set no opt-in mode.
		/// </summary>
		public List<ServerSync_GetCompanyGrowerNewMapsAndSamplingInvoiceResult_Farm_Field_FieldOwner_V1> FieldOwners = new List<ServerSync_GetCompanyGrowerNewMapsAndSamplingInvoiceResult_Farm_Field_FieldOwner_V1>();
	}
	public class ServerSync_GetCompanyGrowerNewMapsAndSamplingInvoiceResult_Farm_Field_FieldOwner_V1
	{
		public Guid FieldOwnerID { get; set; } = Guid.Empty;
		public string OwnerName { get; set; } = "";
		/// <summary>
		/// Percentage is a double with no range check, so nothing here makes a field's owner shares
		/// add up to any total.
		/// </summary>
		public double Percentage { get; set; } = 0;
		/// <summary>
		/// Each owner carries its own CompanyID, which is Guid.Empty by default.
		/// </summary>
		public Guid CompanyID { get; set; } = Guid.Empty;
	}
#pragma warning restore CS1591, SYSLIB0050
}
