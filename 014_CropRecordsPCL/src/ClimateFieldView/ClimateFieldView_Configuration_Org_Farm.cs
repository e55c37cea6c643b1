/*
 * Represents one CFV farm under an organisation and lets its FarmID be changed on the server.
 * SetNewFarmID sends the farm's own CompanyID, CFVOrgID and CFVFarmID together with the new farm
 * ID. On success it takes the farm's name and ID from the reply and rebuilds both field lists,
 * giving each new field node the same connection info and server connection so it can relink
 * itself. Null, error, unsuccessful or throwing requests return false.
 */
using CropRecordsPCL.ServerConnection;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace CropRecordsPCL.ClimateFieldView
{
    public class ClimateFieldView_Configuration_Org_Farm
    {
        private readonly ClimateFieldViewConnectionInfo connectionInfo;
        private readonly MELLAREXServerConnection _serverConnection;
        public List<ClimateFieldView_Configuration_Org_Farm_Field> Fields { get; set; } = new();
        public List<ClimateFieldView_Configuration_CropRecordsField> CRFields { get; set; } = new();
        public Guid CompanyID { get; set; } = Guid.Empty;
        public string CFVOrgID { get; set; } = "";
        public string CFVFarmID { get; set; } = "";
        public string CFVFarmName { get; set; } = "";
        public Guid FarmID { get; set; } = Guid.Empty;
        public string FarmName { get; set; } = "";

        public ClimateFieldView_Configuration_Org_Farm(ClimateFieldViewConnectionInfo connectionInfo, MELLAREXServerConnection serverConnection)
        {
            this.connectionInfo = connectionInfo;
            _serverConnection = serverConnection;
        }

        public async Task<bool> SetNewFarmID(Guid newFarmID)
        {
            bool retval = false;
            try
            {
                // Unlike the organisation setter, this request uses the farm's stored CompanyID
                // rather than the connection's, so it follows any company change written into this
                // farm by its parent.
                var result = await SetCFVOrgFarmSettings2Request.SetCFVOrgFarmSettings2(
                    _serverConnection, 
                    CompanyID, 
                    CFVOrgID, 
                    CFVFarmID, 
                    newFarmID).ConfigureAwait(continueOnCapturedContext: true);

                if (result == null)
                    return false;
                if (result.Errors == true)
                    return false;

                // Like the organisation and field setters, Success false returns false with the
                // name, ID and field lists unchanged.
                if (result.Success == true)
                {
                    // An empty farm name in the reply is shown as "(Unlinked)"; a null Farm in the
                    // reply throws here and is caught, returning false with nothing changed.
                    FarmName = result.Farm.FarmName != "" ? result.Farm.FarmName : "(Unlinked)";
                    FarmID = result.Farm.FarmID;
                }
                else
                    return false;
                // Field lists are cleared only after the name and ID are set, so an exception
                // while rebuilding leaves a renamed farm with partly filled lists and returns
                // false.
                Fields.Clear();
                foreach (var field in result.Farm.Fields)
                {
                    var apiField = new ClimateFieldView_Configuration_Org_Farm_Field(connectionInfo: connectionInfo, serverConnection: _serverConnection);
                    apiField.CompanyID = CompanyID;
                    apiField.CFVOrgID = CFVOrgID;
                    apiField.CFVFieldID = field.CFVFieldID;
                    apiField.CFVFieldName = field.CFVFieldName;
                    apiField.CFVFarmID = field.CFVFarmID;
                    // Fields take the farm's new FarmID.
                    apiField.FarmID = FarmID;
                    apiField.FieldName = field.FieldName;
                    apiField.FieldID = field.FieldID;
                    Fields.Add(apiField);
                }

                CRFields.Clear();
                foreach (var field in result.Farm.CRFields)
                {
                    var apiField = new ClimateFieldView_Configuration_CropRecordsField();
                    apiField.FieldID = field.FieldID;
                    apiField.FieldName = field.FieldName;
                    CRFields.Add(apiField);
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
