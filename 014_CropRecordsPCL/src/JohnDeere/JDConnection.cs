/*
 * Wraps the server requests for one company's JD link: checking whether the link is set up and its
 * token is valid, fetching a login URL, statistics and the organization list, loading the whole
 * linking configuration, and resetting the link. Every request goes through the
 * MELLAREXServerConnection carried by a JDConnectionInfo. The same info object is handed to every
 * organization and configuration node built here, so those nodes can send their own requests
 * later. Results are kept in ValidToken, TokenExpiry, Organizations and Configuration. On a null
 * or error reply each method returns false or an empty string and leaves those members as they
 * were.
 */
using CropRecordsPCL.Models;
using CropRecordsPCL.ServerConnection;
using CropRecordsPCL.Sync;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace CropRecordsPCL.JohnDeere
{
	/// <summary>
	/// Bundles the company ID, device user and server connection that each JD object passes along
	/// to its own server requests; the values are fixed at construction.
	/// </summary>
	public class JDConnectionInfo
	{
		public Guid CompanyID { get; } = Guid.Empty;
		public IClientDeviceUser ClientDeviceUser { get; }
		public MELLAREXServerConnection ServerConnection { get; }

		public JDConnectionInfo(Guid companyID, IClientDeviceUser clientDeviceUser, MELLAREXServerConnection serverConnection)
		{
			ClientDeviceUser = clientDeviceUser;
			CompanyID = companyID;
			ServerConnection = serverConnection;
		}
	}

	public class JDConnection : ViewModelBase_Lite
	{
		private readonly JDConnectionInfo connectionInfo;
		private readonly MELLAREXServerConnection _serverConnection;

		public bool ValidToken { get; private set; }
		public string TokenExpiry { get; private set; } = "";
		public List<MJD_Organization> Organizations { get; set; } = new List<MJD_Organization>();
		public MJD_Configuration Configuration { get; set; } = new MJD_Configuration();

		public JDConnection(JDConnectionInfo connectionInfo)
		{
			this.connectionInfo = connectionInfo;
			_serverConnection = connectionInfo.ServerConnection;
		}

		/// <summary>
		/// Returns true whenever the status request succeeds, even if the token is not valid, so
		/// callers must read ValidToken and TokenExpiry afterwards; on a null or error reply both
		/// keep their previous values.
		/// </summary>
		public async Task<bool> CheckIfSetup()
		{
			GetJDStatus2ResultDTO response = await GetJDStatus2Request.GetJDStatus2(_serverConnection, connectionInfo.CompanyID);

			if (response == null)
			{
				return false;
			}

			if (response.Errors)
			{
				return false;
			}

			TokenExpiry = response.TokenExpiry;
			ValidToken = response.ValidToken;

			return true;
		}

		/// <summary>
		/// An empty string means no URL could be fetched, because the reply was either missing or
		/// reported errors.
		/// </summary>
		public async Task<string> GetLoginURL()
		{
			GetJDLoginURL2ResultDTO response = await GetJDLoginURL2Request.GetJDLoginURL2(_serverConnection, connectionInfo.CompanyID);

			if (response == null)
			{
				return "";
			}

			if (response.Errors)
			{
				return "";
			}

			return response.LoginURL;
		}

		/// <summary>
		/// Unlike the other requests this one is not scoped to connectionInfo.CompanyID, and the
		/// reply is returned as is, without a null or error check.
		/// </summary>
		public async Task<GetJDStatistics2ResultDTO> GetStatistics()
		{
			return await GetJDStatistics2Request.GetJDStatistics2(_serverConnection);
		}


		public async Task<bool> RefreshOrganizations()
		{
			bool retval = false;

			try
			{
				GetJDOrganizations2ResultDTO response = await GetJDOrganizations2Request.GetJDOrganizations2(_serverConnection, connectionInfo.CompanyID).ConfigureAwait(true);

				if (response == null)
				{
					return false;
				}

				if (response.Errors)
				{
					return false;
				}

				// The list is cleared only after the reply has passed both checks, so a failed
				// request keeps the previous organizations.
				Organizations.Clear();

				foreach (ServerSync_JohnDeere_GetOrganizations_Organization_Result_V1 dto in response.Organizations)
				{
					MJD_Organization jdOrg = new MJD_Organization(connectionInfo);

					jdOrg.OrgID = dto.OrgID;
					jdOrg.Name = dto.Name;
					jdOrg.Type = dto.Type;
					jdOrg.Member = dto.Member;
					Organizations.Add(jdOrg);
				}

				retval = true;
			}
			catch (Exception)
			{
				//Might be airplane mode, ignore
			}

			return retval;
		}

		public async Task<bool> GetConfiguration()
		{
			try
			{
				GetJDConfiguration2ResultDTO response = await GetJDConfiguration2Request.GetJDConfiguration2(_serverConnection, connectionInfo.CompanyID, true).ConfigureAwait(true);

				if (response == null)
				{
					return false;
				}

				if (response.Errors)
				{
					return false;
				}

				// Both lists are cleared only once the reply is known good. IDs from the parent
				// organization and farm are copied down to each farm and field node below, so
				// those nodes can later send their own settings requests without reaching back up
				// the tree.
				Configuration.Organizations.Clear();
				Configuration.CropRecordsCompanies.Clear();

				foreach (ServerSync_JohnDeere_GetConfiguration_Organization_Result_V1 dto in response.Organizations)
				{
					MJD_Configuration_Org configOrg = new MJD_Configuration_Org(connectionInfo);

					configOrg.JDOrgName = dto.JDOrgName;
					configOrg.CompanyName = dto.CompanyName;
					configOrg.CompanyID = dto.CompanyID;
					configOrg.JDOrgID = dto.JDOrgID;

					foreach (ServerSync_JohnDeere_GetConfiguration_Farm_Result_V1 dtoFarm in dto.Farms)
					{
						MJD_Configuration_Org_Farm configFarm = new MJD_Configuration_Org_Farm(connectionInfo);

						configFarm.CompanyID = dto.CompanyID;
						configFarm.JDFarmName = dtoFarm.JDFarmName;
						configFarm.JDFarmID = dtoFarm.JDFarmID;
						configFarm.JDOrgID = dto.JDOrgID;
						configFarm.FarmID = dtoFarm.FarmID;
						configFarm.FarmName = dtoFarm.FarmName;

						foreach (ServerSync_JohnDeere_GetConfiguration_Field_Result_V1 fieldDto in dtoFarm.Fields)
						{
							MJD_Configuration_Org_Farm_Field configField = new MJD_Configuration_Org_Farm_Field(connectionInfo);

							configField.JDFieldName = fieldDto.JDFieldName;
							configField.CompanyID = dto.CompanyID;
							configField.JDOrgID = dto.JDOrgID;
							configField.JDFieldID = fieldDto.JDFieldID;
							configField.JDFarmID = fieldDto.JDFarmID;
							configField.FarmID = dtoFarm.FarmID;
							configField.FieldName = fieldDto.FieldName;
							configField.FieldID = fieldDto.FieldID;
							configFarm.Fields.Add(configField);
						}

						foreach (ServerSync_JohnDeere_GetConfiguration_CropRecordsField_Result_V1 fldDto in dtoFarm.CRFields)
						{
							MJD_Configuration_CropRecordsField farmField = new MJD_Configuration_CropRecordsField();

							farmField.FieldID = fldDto.FieldID;
							farmField.FieldName = fldDto.FieldName;
							configFarm.CRFields.Add(farmField);
						}

						configOrg.Farms.Add(configFarm);
					}

					foreach (ServerSync_JohnDeere_GetConfiguration_CropRecordsFarm_Result_V1 dtoFarm in dto.CRFarms)
					{
						MJD_Configuration_CropRecordsFarm farm = new MJD_Configuration_CropRecordsFarm();

						farm.FarmName = dtoFarm.FarmName;
						farm.FarmID = dtoFarm.FarmID;
						configOrg.CropRecordsFarms.Add(farm);
					}

					Configuration.Organizations.Add(configOrg);
				}

				foreach (ServerSync_JohnDeere_GetConfiguration_CropRecordsCompany_Result_V1 dto in response.CropRecordsCompanies)
				{
					MJD_Configuration_CropRecordsCompany comp = new MJD_Configuration_CropRecordsCompany();

					comp.CompanyName = dto.CompanyName;
					comp.CompanyID = dto.CompanyID;
					Configuration.CropRecordsCompanies.Add(comp);
				}

				return true;
			}
			catch (Exception)
			{
				//Might be airplane mode, ignore
				return false;
			}
		}

		/// <summary>
		/// Only awaits the request; the reply is discarded, and neither Organizations nor
		/// Configuration is cleared.
		/// </summary>
		public async Task ResetLinking()
		{
			await JDResetLinking2Request.JDResetLinking2(_serverConnection, connectionInfo.CompanyID);
		}

	}
}
