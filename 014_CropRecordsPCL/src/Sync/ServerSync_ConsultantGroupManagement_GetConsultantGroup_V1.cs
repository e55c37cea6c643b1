/*
 * Wire shapes for reading one consultant group: a request carrying only CompanyID, and a result
 * bundling the group's name, Disabled flag, VRExpiry, users, addresses and test-farm requests. The
 * address type tracks whether each field was ever assigned. Text fields use a shared marker string
 * and the default flag uses a three-state int. Json.NET calls the type's ShouldSerialize methods
 * and omits unassigned fields, while the getters hide the marker. The user type has no
 * serialization attributes, so Json.NET writes all its public properties.
 */
using System;
using System.Collections.Generic;
using Newtonsoft.Json;

namespace CropRecordsPCL.Sync
{
	[JsonObject(MemberSerialization.OptIn)]
	public class ServerSync_ConsultantGroupManagement_GetConsultantGroup_Request_V1
	{
		[JsonProperty]
		public Guid CompanyID { get; set; } = Guid.Empty;
	}

	/// <summary>
	/// The three lists start empty, so a result built here serializes them as empty arrays.
	/// </summary>
	[JsonObject(MemberSerialization.OptIn)]
	public class ServerSync_ConsultantGroupManagement_GetConsultantGroup_Result_V1
	{
		[JsonProperty]
		public Guid CompanyID { get; set; } = Guid.Empty;
		[JsonProperty]
		public string CompanyName { get; set; } = "";

		[JsonProperty]
		public bool Disabled { get; set; }

		[JsonProperty]
		public long VRExpiry { get; set; }

		[JsonProperty]
		public List<ServerSync_ConsultantGroupManagement_GetConsultantGroup_User_V1> UserList { get; set; } = new List<ServerSync_ConsultantGroupManagement_GetConsultantGroup_User_V1>();

		[JsonProperty]
		public List<ServerSync_ConsultantGroupManagement_GetConsultantGroup_CompanyAddress_V1> Addresses { get; set; } = new List<ServerSync_ConsultantGroupManagement_GetConsultantGroup_CompanyAddress_V1>();

		[JsonProperty]
		public List<ServerSync_ConsultantGroupManagement_GetConsultantGroup_CreateTestFarmRequest_V1> TestFarmRequests { get; set; } = new List<ServerSync_ConsultantGroupManagement_GetConsultantGroup_CreateTestFarmRequest_V1>();
	}

	[JsonObject(MemberSerialization.OptIn)]
	public class ServerSync_ConsultantGroupManagement_GetConsultantGroup_CompanyAddress_V1
	{
		/// <summary>
		/// Every text field starts at the marker, meaning never assigned; assigning any value, null
		/// or empty included, replaces it.
		/// </summary>
		private string description = stringplaceholder;
		/// <summary>
		/// Shared static marker compared by value with ==; assigning this exact text makes a field
		/// count as unassigned again, so it is not written out.
		/// </summary>
		public static string stringplaceholder = "AAAAAAAAA";

		/// <summary>
		/// The getter returns an empty string while the field still holds the marker, so readers
		/// never see the marker; the other text properties below follow the same pattern.
		/// </summary>
		[JsonProperty]
		public string Description
		{
			get
			{
				if (this.description == stringplaceholder)
				{
					return "";
				}
				else
				{
					return description;
				}
			}
			set
			{
				this.description = value;
			}
		}
		/// <summary>
		/// Json.NET calls ShouldSerialize plus the property name before writing it, and false drops
		/// Description from the JSON. Example: a new address with only City set serializes to just
		/// City and CompanyAddressID.
		/// </summary>
		public bool ShouldSerializeDescription()
		{
			if (this.description != stringplaceholder)
			{
				return true;
			}
			else
			{
				return false;
			}
		}

		/// <summary>
		/// Three states: -1 never set, 0 false, 1 true. A bool alone cannot tell unset from false,
		/// so this int keeps that difference.
		/// </summary>
		private int defaultAddress = -1;

		[JsonProperty]
		public bool DefaultAddress
		{
			get
			{
				// Both -1 and 0 read as false; only the ShouldSerialize check sees the difference.
				if (this.defaultAddress == 1)
				{
					return true;
				}
				else
				{
					return false;
				}
			}
			set
			{
				// Any assignment, even false, leaves the -1 state, so DefaultAddress is written
				// from then on.
				this.defaultAddress = (value == true) ? 1 : 0;
			}
		}
		public bool ShouldSerializeDefaultAddress()
		{
			if (this.defaultAddress != -1)
			{
				return true;
			}
			else
			{
				return false;
			}
		}

		private string country = stringplaceholder;
		[JsonProperty]
		public string Country
		{
			get
			{
				if (this.country == stringplaceholder)
				{
					return "";
				}
				else
				{
					return country;
				}
			}
			set
			{
				this.country = value;
			}
		}
		public bool ShouldSerializeCountry()
		{
			if (this.country != stringplaceholder)
			{
				return true;
			}
			else
			{
				return false;
			}
		}

		private string state = stringplaceholder;
		[JsonProperty]
		public string State
		{
			get
			{
				if (this.state == stringplaceholder)
				{
					return "";
				}
				else
				{
					return state;
				}
			}
			set
			{
				this.state = value;
			}
		}
		public bool ShouldSerializeState()
		{
			if (this.state != stringplaceholder)
			{
				return true;
			}
			else
			{
				return false;
			}
		}

		private string city = stringplaceholder;
		[JsonProperty]
		public string City
		{
			get
			{
				if (this.city == stringplaceholder)
				{
					return "";
				}
				else
				{
					return city;
				}
			}
			set
			{
				this.city = value;
			}
		}
		public bool ShouldSerializeCity()
		{
			if (this.city != stringplaceholder)
			{
				return true;
			}
			else
			{
				return false;
			}
		}

		private string street = stringplaceholder;
		[JsonProperty]
		public string Street
		{
			get
			{
				if (this.street == stringplaceholder)
				{
					return "";
				}
				else
				{
					return street;
				}
			}
			set
			{
				this.street = value;
			}
		}
		public bool ShouldSerializeStreet()
		{
			if (this.street != stringplaceholder)
			{
				return true;
			}
			else
			{
				return false;
			}
		}

		private string postalcode = stringplaceholder;
		[JsonProperty]
		public string PostalCode
		{
			get
			{
				if (this.postalcode == stringplaceholder)
				{
					return "";
				}
				else
				{
					return postalcode;
				}
			}
			set
			{
				this.postalcode = value;
			}
		}
		public bool ShouldSerializePostalCode()
		{
			if (this.postalcode != stringplaceholder)
			{
				return true;
			}
			else
			{
				return false;
			}
		}

		private string attn = stringplaceholder;
		[JsonProperty]
		public string Attn
		{
			get
			{
				if (this.attn == stringplaceholder)
				{
					return "";
				}
				else
				{
					return attn;
				}
			}
			set
			{
				this.attn = value;
			}
		}
		public bool ShouldSerializeAttn()
		{
			if (this.attn != stringplaceholder)
			{
				return true;
			}
			else
			{
				return false;
			}
		}

		/// <summary>
		/// CompanyAddressID has no ShouldSerialize method, so it is written on every serialization,
		/// default included.
		/// </summary>
		[JsonProperty]
		public Guid CompanyAddressID { get; set; } = Guid.Empty;
	}

	[JsonObject(MemberSerialization.OptIn)]
	public class ServerSync_ConsultantGroupManagement_GetConsultantGroup_CreateTestFarmRequest_V1
	{
		[JsonProperty]
		public string TestFarmName { get; set; } = "";

		/// <summary>
		/// A bare long with no initializer, so an unset value serializes as 0.
		/// </summary>
		[JsonProperty]
		public long RequestDateTicks { get; set; }

		[JsonProperty]
		public string RequestStatus { get; set; } = "";
	}

	/// <summary>
	/// With no JsonObject or JsonProperty attributes, Json.NET uses its default opt-out mode and
	/// serializes every public property.
	/// </summary>
	public class ServerSync_ConsultantGroupManagement_GetConsultantGroup_User_V1
	{
		public Guid UserId { get; set; } = Guid.Empty;

		public string UserName { get; set; } = "";

		public Guid ContactId { get; set; } = Guid.Empty;

		public string FirstName { get; set; } = "";
		public string LastName { get; set; } = "";

		public bool IsConsultant { get; set; }
		public bool IsFarmer { get; set; }
		public bool IsSprayOperator { get; set; }
		public bool IsHarvester { get; set; }
		public bool IsVariableRateOperator { get; set; }

		public bool WholeFarmPermission { get; set; }

		public bool Active { get; set; }

		public string DeletionStatus { get; set; } = "";

		public bool IsCompanyAdministrator { get; set; }

		public bool IsSeederOperator { get; set; }
		public bool IsSoilTestOperator { get; set; }
		public bool IsFieldOperator { get; set; }
		public bool IsFertilizerOperator { get; set; }
		public bool IsFieldScoutingOperator { get; set; }
	}
}
