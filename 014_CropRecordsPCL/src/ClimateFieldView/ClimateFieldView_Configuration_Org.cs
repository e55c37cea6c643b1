/*
 * Represents one CFV organisation in the configuration tree and lets it be relinked to a different
 * company on the server. SetNewCompanyID sends the connection's company, this organisation's
 * CFVOrgID and the new company ID. On success it replaces the organisation's company name and ID
 * and rebuilds both farm lists from the reply. Any null, error, unsuccessful or throwing request
 * returns false.
 */
using CropRecordsPCL.ServerConnection;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace CropRecordsPCL.ClimateFieldView
{
    public class ClimateFieldView_Configuration_Org
    {
        private MELLAREXServerConnection _serverConnection;
        private readonly ClimateFieldViewConnectionInfo connectionInfo;
        public List<ClimateFieldView_Configuration_Org_Farm> Farms { get; set; } = new();
        public List<ClimateFieldView_Configuration_CropRecordsFarm> CropRecordsFarms { get; set; } = new();
        public string CFVOrgName { get; set; } = "";
        public string CFVOrgID { get; set; } = "";
        public string CompanyName { get; set; } = "";
        public Guid CompanyID { get; set; } = Guid.Empty;

        public ClimateFieldView_Configuration_Org(ClimateFieldViewConnectionInfo connectionInfo, MELLAREXServerConnection serverConnection)
        {
            this.connectionInfo = connectionInfo;
            _serverConnection = serverConnection;
        }

        public async Task<bool> SetNewCompanyID(Guid newCompanyID)
        {
            bool retval = false;
            try
            {
                // The request is scoped by the connection's CompanyID, not by this organisation's
                // own CompanyID, which is what the call changes.
                var result = await SetCFVOrgSettings2Request.SetCFVOrgSettings2(
                    _serverConnection, 
                    connectionInfo.CompanyID, 
                    CFVOrgID, 
                    newCompanyID).ConfigureAwait(continueOnCapturedContext: true);

                if (result == null)
                    return false;
                if (result.Errors == true)
                    return false;
                if (result.Success == false)
                    return false;

                CompanyName = result.CompanyName;
                CompanyID = result.CompanyID;

                Farms.Clear();
                foreach (var farm in result.Farms)
                {
                    var apiFarm = new ClimateFieldView_Configuration_Org_Farm(connectionInfo: connectionInfo, serverConnection: _serverConnection);
                    apiFarm.FarmID = farm.FarmID;
                    apiFarm.FarmName = farm.FarmName;
                    // New farms take the organisation's updated CompanyID and its CFVOrgID, so
                    // their own SetNewFarmID calls target the new company; nothing from the reply
                    // fills their Fields and CRFields lists, so those start empty.
                    apiFarm.CompanyID = CompanyID;
                    apiFarm.CFVFarmID = farm.CFVFarmID;
                    apiFarm.CFVFarmName = farm.CFVFarmName; 
                    apiFarm.CFVOrgID = CFVOrgID;
                    Farms.Add(apiFarm);
                }
                // The crop records farm list is replaced as a whole, and its entries have no
                // server access.
                CropRecordsFarms.Clear();
                foreach (var farm in result.CRFarms)
                {
                    var apiFarm = new ClimateFieldView_Configuration_CropRecordsFarm();
                    apiFarm.FarmID = farm.FarmID;
                    apiFarm.FarmName = farm.FarmName;
                    CropRecordsFarms.Add(apiFarm);
                }
                retval = true;
            }
            catch (Exception)
            {
            }
            return retval;
        }
    }
}
