/*
 * Talks to the server for one company to check, link, reset and read its CFV setup, and rebuilds
 * that setup as an in-memory tree of organisations, farms and fields. SetConnectionInfo must run
 * before the company-scoped calls, because each of them reads CompanyID from connection info that
 * starts as null. GetConfiguration passes the same connection info and server connection to every
 * organisation, farm and field node, so each node can later send its own relinking request.
 */
using CropRecordsPCL.ServerConnection;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace CropRecordsPCL.ClimateFieldView
{
	[SRDITransient]
	public class ClimateFieldViewConnection : ViewModelBase_Lite
	{
		private ClimateFieldViewConnectionInfo connectionInfo = null;

		/// <summary>
		/// Updated only by a successful CheckIfSetup; a failed check leaves the values from the
		/// previous check, or false and an empty string if none succeeded.
		/// </summary>
		public bool ValidToken { get; private set; } = false;
        public string TokenExpiry { get; private set; } = "";

		public ClimateFieldView_Configuration Configuration { get; set; } = new ClimateFieldView_Configuration();

		private readonly Models.IClientDeviceUser _clientDeviceUser; 
		private MELLAREXServerConnection _serverConnection;

		#region 2nd Generation

		public ClimateFieldViewConnection(CropRecordsPCL.Models.IClientDeviceUser clientDeviceUser, MELLAREXServerConnection serverConnection)
		{
			_clientDeviceUser = clientDeviceUser;
			_serverConnection = serverConnection;
		}

		public void SetConnectionInfo(ClimateFieldViewConnectionInfo connectionInfo)
		{
			this.connectionInfo = connectionInfo;
		}

		public async Task<bool> CheckIfSetup()
		{
			bool retval = false;
            // A null connectionInfo here throws NullReferenceException out of this method, since
            // there is no try/catch, unlike GetConfiguration.
            var result = await GetCFVStatus2Request.GetCFVStatus2(_serverConnection, connectionInfo.CompanyID);
            if ((result != null) && (result.Errors == false))
			{
                TokenExpiry = result.TokenExpiry;
				ValidToken = result.ValidToken;
				// True means the status request succeeded, not that the token is valid; callers
				// must read ValidToken for that.
				retval = true;
			}
			return retval;
		}

		public async Task<string> GetLoginURL()
		{
            // Stays empty on a null or error response, so callers test for an empty string rather
            // than null.
            var retval = "";
            var result = await GetCFVLoginURLRequest.GetCFVLoginURL(_serverConnection, connectionInfo.CompanyID);
			if ((result != null) && (result.Errors == false))
			{
				retval = result.LoginURL;
			}
			return retval;
		}

		public async Task ResetLinking()
		{
			// The response is not inspected, so a failed reset is not reported to the caller.
			await ResetCFVConfig2Request.ResetCFVConfig2(_serverConnection, connectionInfo.CompanyID);
		}

		public async Task<GetCFVStatistics2ResultDTO> GetStatistics()
		{
			// Not scoped by company and does not read connectionInfo, so it can run before
			// SetConnectionInfo.
			return await GetCFVStatistics2Request.GetCFVStatistics2(_serverConnection);
		}

		public async Task<bool> GetConfiguration()
		{
			bool retval = false;
			try
			{
				var result = await GetCFVConfiguration2Request.GetCFVConfiguration2(_serverConnection, connectionInfo.CompanyID, refreshData: true).ConfigureAwait(continueOnCapturedContext: true);

				if (result == null)
					return false;
				if (result.Errors == true)
					return false;

				// Both lists are cleared only after a valid response, so a failed request keeps
				// the previous configuration; an exception while rebuilding leaves it partly
				// filled and returns false.
				Configuration.Organizations.Clear();
				Configuration.CropRecordsCompanies.Clear();
				foreach (var org in result.Organizations)
				{
					var apiOrg = new ClimateFieldView_Configuration_Org(connectionInfo: connectionInfo, serverConnection: _serverConnection);
					apiOrg.CFVOrgName = org.CFVOrgName;
					apiOrg.CompanyName = org.CompanyName;
					apiOrg.CompanyID = org.CompanyID;
					apiOrg.CFVOrgID = org.CFVOrgID;

					foreach (var farm in org.Farms)
					{
						var apiFarm = new ClimateFieldView_Configuration_Org_Farm(connectionInfo: connectionInfo, serverConnection: _serverConnection);
                        // The farm takes CompanyID from its parent organisation, while its
                        // CFVOrgID comes from the farm record itself.
                        apiFarm.CompanyID = org.CompanyID;
						apiFarm.CFVFarmName = farm.CFVFarmName;
						apiFarm.CFVFarmID = farm.CFVFarmID;
                        apiFarm.CFVOrgID = farm.CFVOrgID;
						apiFarm.FarmID = farm.FarmID;
						apiFarm.FarmName = farm.FarmName;
						foreach (var field in farm.Fields)
						{
							var apiField = new ClimateFieldView_Configuration_Org_Farm_Field(connectionInfo: connectionInfo, serverConnection: _serverConnection);
							apiField.CFVFieldName = field.CFVFieldName;
							// Each field copies CompanyID and CFVOrgID from the organisation and
							// FarmID from the farm; SetNewFieldID later sends these IDs back to
							// the server.
							apiField.CompanyID = org.CompanyID;
							apiField.CFVOrgID = org.CFVOrgID;
							apiField.CFVFieldID = field.CFVFieldID;
                            apiField.CFVFarmID = field.CFVFarmID;
							apiField.FarmID = farm.FarmID;
							apiField.FieldName = field.FieldName;
							apiField.FieldID = field.FieldID;
							apiFarm.Fields.Add(apiField);
						}
						// Unlike the CFV nodes, these crop records entries get no connection info
						// or server connection and cannot send requests.
						foreach (var field in farm.CRFields)
						{
							var cropRecordsField = new ClimateFieldView_Configuration_CropRecordsField();
							cropRecordsField.FieldID = field.FieldID;
							cropRecordsField.FieldName = field.FieldName;
							apiFarm.CRFields.Add(cropRecordsField);
						}
						apiOrg.Farms.Add(apiFarm);
					}

                    foreach (var farm in org.CRFarms)
                    {
                        var cropRecordsFarm = new ClimateFieldView_Configuration_CropRecordsFarm();
                        cropRecordsFarm.FarmName = farm.FarmName;
                        cropRecordsFarm.FarmID = farm.FarmID;
                        apiOrg.CropRecordsFarms.Add(cropRecordsFarm);
                    }

					Configuration.Organizations.Add(apiOrg);
				}
				foreach (var company in result.CropRecordsCompanies)
				{
					var cropRecordsCompany = new RenraTec.ClimateFieldView.ClimateFieldView_Configuration_WelteToCompany();
					cropRecordsCompany.CompanyName = company.CompanyName;
					cropRecordsCompany.CompanyID = company.CompanyID;
					Configuration.CropRecordsCompanies.Add(cropRecordsCompany); 
				}
				return true;
			}
			catch (Exception)
			{
			}
			return retval;
		}
		#endregion
    }

	public class ClimateFieldViewConnectionInfo
	{
		/// <summary>
		/// All three values are get-only and fixed at construction, with the user and device IDs
		/// stored as their string forms.
		/// </summary>
		public Guid CompanyID { get; } = Guid.Empty;
		public string UserID { get; } = "";
		public string ClientDeviceID { get; } = "";

		public ClimateFieldViewConnectionInfo(Guid companyID, CropRecordsPCL.Models.IClientDeviceUser clientDeviceUser)
		{
			CompanyID = companyID;
			UserID = clientDeviceUser.UserID.ToString();
			ClientDeviceID = clientDeviceUser.ClientDeviceID.ToString();
		}
	}

    public class ClimateFieldViewExternalId
    {
        public string Provider { get; set; } = "";
        public string SourceCategory { get; set; } = "";
        public string Key { get; set; } = "";
        public string Key2 { get; set; } = "";
    }

    public class ClimateFieldViewToken
	{
		public string Access { get; set; }
		public string Refresh { get; set; }

		public ClimateFieldViewToken()
		{
			Access = "Blank";
			Refresh = "Blank";
		}
	}

	/// <summary>
	/// class to build our configuration list that we're going to sync up later
	/// It has heirarchical stuff built in so that we can thread lookups on the client side
	/// </summary>
	public class ClimateFieldView_Configuration
	{
		public List<ClimateFieldView_Configuration_Org> Organizations { get; set; } = new();
		public List<RenraTec.ClimateFieldView.ClimateFieldView_Configuration_WelteToCompany> CropRecordsCompanies { get; set; } = new();
	}
}
