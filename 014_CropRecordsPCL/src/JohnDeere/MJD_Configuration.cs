/*
 * Models how JD organizations, farms and fields are linked to this program's own companies, farms
 * and fields. MJD_Configuration is the root that JDConnection.GetConfiguration fills. Each
 * organization holds its JD farms plus the program farms it can link to, and each farm holds its
 * JD fields plus the program fields it can link to. The Org, Org_Farm and Org_Farm_Field nodes
 * each keep the shared JDConnectionInfo, so each level can send its own link change and then
 * update itself from the server reply. Success is reported as a bool, and any exception in a
 * settings call is turned into false.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using CropRecordsPCL.ServerConnection;
using CropRecordsPCL.Sync;

namespace CropRecordsPCL.JohnDeere
{
	public class MJD_Configuration
	{
		public List<MJD_Configuration_Org> Organizations { get; set; } = new List<MJD_Configuration_Org>();
		public List<MJD_Configuration_CropRecordsCompany> CropRecordsCompanies { get; set; } = new List<MJD_Configuration_CropRecordsCompany>();
	}

	public class MJD_Configuration_CropRecordsCompany
	{
		public string CompanyName { get; set; } = "";
		public Guid CompanyID { get; set; } = Guid.Empty;
	}

	/// <summary>
	/// A program farm offered as a link target for a JD farm, filled from the CRFarms list of a
	/// reply.
	/// </summary>
	public class MJD_Configuration_CropRecordsFarm
	{
		public string FarmName { get; set; } = "";
		public Guid FarmID { get; set; } = Guid.Empty;
	}

	/// <summary>
	/// A program field offered as a link target for a JD field, filled from a farm's CRFields list.
	/// </summary>
	public class MJD_Configuration_CropRecordsField
	{
		public string FieldName { get; set; } = "";
		public Guid FieldID { get; set; } = Guid.Empty;
	}

	/// <summary>
	/// One JD organization together with the company name and ID it is currently linked to.
	/// </summary>
	public class MJD_Configuration_Org
	{
		private MELLAREXServerConnection _serverConnection;

		private readonly JDConnectionInfo connectionInfo;

		public List<MJD_Configuration_Org_Farm> Farms { get; set; } = new List<MJD_Configuration_Org_Farm>();
		public List<MJD_Configuration_CropRecordsFarm> CropRecordsFarms { get; set; } = new List<MJD_Configuration_CropRecordsFarm>();
		public string JDOrgName { get; set; } = "";
		public string JDOrgID { get; set; } = "";
		public string CompanyName { get; set; } = "";
		public Guid CompanyID { get; set; } = Guid.Empty;


		public MJD_Configuration_Org(JDConnectionInfo connectionInfo)
		{
			this.connectionInfo = connectionInfo;
			_serverConnection = this.connectionInfo.ServerConnection;
		}

		/// <summary>
		/// Sends this JDOrgID with the new company ID, scoped to the connection's own company. A
		/// reply that is null, has errors or reports Success false returns false before any member
		/// changes. Otherwise the company name and ID are taken from the reply rather than from
		/// newCompanyID, and both farm lists are rebuilt from the reply.
		/// </summary>
		public async Task<bool> SetNewCompanyID(Guid newCompanyID)
		{
			try
			{
				SetJDOrgSettings2ResultDTO response = await SetJDOrgSettings2Request.SetJDOrgSettings2(_serverConnection, connectionInfo.CompanyID, JDOrgID, newCompanyID).ConfigureAwait(true);

				if (response == null)
				{
					return false;
				}

				if (response.Errors)
				{
					return false;
				}

				if (response.Success == false)
				{
					return false;
				}

				CompanyName = response.CompanyName;
				CompanyID = response.CompanyID;

				Farms.Clear();

				foreach (ServerSync_JohnDeere_GetConfiguration_Farm_Result_V1 dto in response.Farms)
				{
					MJD_Configuration_Org_Farm farm = new MJD_Configuration_Org_Farm(connectionInfo);

					farm.FarmID = dto.FarmID;
					farm.FarmName = dto.FarmName;
					// Each farm takes the CompanyID just stored from the reply, so its later
					// SetNewFarmID calls use the new company.
					farm.CompanyID = CompanyID;
					farm.JDFarmID = dto.JDFarmID;
					farm.JDFarmName = dto.JDFarmName;
					farm.JDOrgID = JDOrgID;
					Farms.Add(farm);
				}

				CropRecordsFarms.Clear();

				foreach (ServerSync_JohnDeere_GetConfiguration_CropRecordsFarm_Result_V1 dto in response.CRFarms)
				{
					MJD_Configuration_CropRecordsFarm farm = new MJD_Configuration_CropRecordsFarm();

					farm.FarmID = dto.FarmID;
					farm.FarmName = dto.FarmName;
					CropRecordsFarms.Add(farm);
				}

				return true;
			}
			catch (Exception)
			{
				//Must be airplane mode, ignore.
				return false;
			}
		}


	}

	/// <summary>
	/// One JD farm with its current program farm link, its JD fields and the program fields it may
	/// link to.
	/// </summary>
	public class MJD_Configuration_Org_Farm
	{
		private readonly MELLAREXServerConnection _serverConnection;

		private readonly JDConnectionInfo connectionInfo;

		public List<MJD_Configuration_Org_Farm_Field> Fields { get; set; } = new List<MJD_Configuration_Org_Farm_Field>();
		public List<MJD_Configuration_CropRecordsField> CRFields { get; set; } = new List<MJD_Configuration_CropRecordsField>();

		public Guid CompanyID { get; set; } = Guid.Empty;
		public string JDOrgID { get; set; } = "";
		public string JDFarmID { get; set; } = "";
		public string JDFarmName { get; set; } = "";
		public Guid FarmID { get; set; } = Guid.Empty;
		public string FarmName { get; set; } = "";

		public MJD_Configuration_Org_Farm(JDConnectionInfo connectionInfo)
		{
			this.connectionInfo = connectionInfo;
			_serverConnection = this.connectionInfo.ServerConnection;
		}


		/// <summary>
		/// Like its siblings, a reply with Success false returns false and leaves the name, ID and
		/// field lists unchanged.
		/// </summary>
		public async Task<bool> SetNewFarmID(Guid newFarmID)
		{
			bool retval = false;

			try
			{
				// Scoped by this farm's own CompanyID, which was copied from its organization when
				// the node was built, rather than by connectionInfo.CompanyID.
				SetJDOrgFarmSettings2ResultDTO response = await SetJDOrgFarmSettings2Request.SetJDOrgFarmSettings2(_serverConnection, CompanyID, JDOrgID, JDFarmID, newFarmID).ConfigureAwait(true);

				if (response == null)
				{
					return false;
				}

				if (response.Errors)
				{
					return false;
				}

				if (response.Success)
				{
					// An empty name is shown as "(Unlinked)": a reply with FarmName "" sets
					// FarmName to "(Unlinked)". A null name is kept as null, because null is not
					// equal to the empty string.
					FarmName = response.Farm.FarmName != "" ? response.Farm.FarmName : "(Unlinked)";
					FarmID = response.Farm.FarmID;
				}
				else
				{
					return false;
				}

				// Fields are rebuilt with the new FarmID, so each field's later requests name the
				// farm that was just linked.
				Fields.Clear();

				foreach (ServerSync_JohnDeere_GetConfiguration_Field_Result_V1 dto in response.Farm.Fields)
				{
					MJD_Configuration_Org_Farm_Field field = new MJD_Configuration_Org_Farm_Field(connectionInfo);

					field.CompanyID = CompanyID;
					field.JDOrgID = JDOrgID;
					field.JDFieldID = dto.JDFieldID;
					field.JDFieldName = dto.JDFieldName;
					field.JDFarmID = dto.JDFarmID;
					field.FarmID = FarmID;
					field.FieldName = dto.FieldName;
					field.FieldID = dto.FieldID;
					Fields.Add(field);
				}

				CRFields.Clear();

				foreach (ServerSync_JohnDeere_GetConfiguration_CropRecordsField_Result_V1 dto in response.Farm.CRFields)
				{
					MJD_Configuration_CropRecordsField field = new MJD_Configuration_CropRecordsField();

					field.FieldID = dto.FieldID;
					field.FieldName = dto.FieldName;
					CRFields.Add(field);
				}

				retval = true;
			}
			catch (Exception)
			{
				//Must be airplane mode, ignore.
			}

			return retval;
		}

	}

	/// <summary>
	/// One JD field with its current program field link; it can change that link and upload or
	/// remove standard maps for the pair.
	/// </summary>
	public class MJD_Configuration_Org_Farm_Field
	{
		private readonly MELLAREXServerConnection _serverConnection;

		private readonly JDConnectionInfo connectionInfo;

		public string JDOrgID { get; set; } = "";
		public string JDFarmID { get; set; } = "";
		public string JDFieldID { get; set; } = "";
		public string JDFieldName { get; set; } = "";
		public Guid CompanyID { get; set; } = Guid.Empty;
		public Guid FarmID { get; set; } = Guid.Empty;
		public Guid FieldID { get; set; } = Guid.Empty;

		public string FieldName { get; set; } = "";

		public MJD_Configuration_Org_Farm_Field(JDConnectionInfo connectionInfo)
		{
			this.connectionInfo = connectionInfo;
			_serverConnection = this.connectionInfo.ServerConnection;
		}

		public async Task<bool> SetNewFieldID(Guid newFieldID)
		{
			try
			{
				// Sends the field's copied CompanyID, FarmID and JD IDs; the farm and organization
				// this field belongs to are identified only through these copies.
				SetJDOrgFarmFieldSettings2ResultDTO response = await SetJDOrgFarmFieldSettings2Request.SetJDOrgFarmFieldSettings2(_serverConnection, CompanyID, FarmID, JDOrgID, JDFarmID, JDFieldID, newFieldID);

				if (response == null)
				{
					return false;
				}

				if (response.Errors)
				{
					return false;
				}

				if (response.Success == false)
				{
					return false;
				}

				// An empty name from the reply is shown as "(Unlinked)"; FieldID is still taken
				// from the reply.
				FieldName = response.FieldName != "" ? response.FieldName : "(Unlinked)";
				FieldID = response.FieldID;

				return true;
			}
			catch (Exception)
			{
				//Must be airplane mode, ignore.
				return false;
			}
		}

		/// <summary>
		/// Unlike the settings calls, this method and RemoveStandardMaps use
		/// connectionInfo.CompanyID and have no try/catch, so exceptions reach the caller; the
		/// result only tells whether a reply arrived without errors.
		/// </summary>
		public async Task<bool> UploadStandardMaps()
		{
			JDUploadStandardMaps2ResultDTO response = await UploadStandardMaps2Request.UploadStandardMaps2(_serverConnection, connectionInfo.CompanyID, FarmID, JDFarmID, JDOrgID, FieldID, JDFieldID);

			if (response == null)
			{
				return false;
			}

			return !response.Errors;
		}

		public async Task<bool> RemoveStandardMaps()
		{
			JDRemoveStandardMaps2ResultDTO response = await JDRemoveStandardMaps2Request.JDRemoveStandardMaps2(_serverConnection, connectionInfo.CompanyID, FarmID, JDFarmID, JDOrgID, FieldID, JDFieldID);

			if (response == null)
			{
				return false;
			}

			return !response.Errors;
		}
	}
}
