/*
 * Represents one CFV field in the configuration tree, with requests that relink it to another
 * FieldID and push its standard maps or boundary to the server. Each request identifies the field
 * by the IDs copied in when the tree was built. SetNewFieldID turns any failure, including an
 * exception, into false. The two upload methods report only null or error responses as false and
 * let exceptions reach the caller.
 */
using CropRecordsPCL.ServerConnection;
using System;
using System.Threading.Tasks;

namespace CropRecordsPCL.ClimateFieldView
{
    public class ClimateFieldView_Configuration_Org_Farm_Field
    {
        private readonly ClimateFieldViewConnectionInfo connectionInfo;
        private readonly MELLAREXServerConnection _serverConnection;
        public string CFVOrgID { get; set; } = "";
        public string CFVFarmID { get; set; } = "";
        public string CFVFieldID { get; set; } = "";
        public string CFVFieldName { get; set; } = "";
        public Guid CompanyID { get; set; } = Guid.Empty;
        public Guid FarmID { get; set; } = Guid.Empty;
        public Guid FieldID { get; set; } = Guid.Empty;
        public string FieldName { get; set; } = "";

        public ClimateFieldView_Configuration_Org_Farm_Field(ClimateFieldViewConnectionInfo connectionInfo, MELLAREXServerConnection serverConnection)
        {
            this.connectionInfo = connectionInfo;
            _serverConnection = serverConnection;
        }

        public async Task<bool> SetNewFieldID(Guid newFieldID)
        {
            try
            {
                // The relink sends the field's stored CompanyID and FarmID, so it targets whatever
                // company and farm the parent nodes last wrote into this field.
                var result = await SetCFVOrgFarmFieldSettings2Request.SetCFVOrgFarmFieldSettings2(
                    _serverConnection,
                    CompanyID,
                    FarmID,
                    CFVOrgID,
                    CFVFarmID,
                    CFVFieldID,
                    newFieldID).ConfigureAwait(continueOnCapturedContext: true);

                if (result == null)
                    return false;
                if (result.Errors == true)
                    return false;
                if (result.Success == false)
                    return false;

                // An empty name in the reply is stored as "(Unlinked)"; FieldID is taken from the
                // reply as is.
                FieldName = result.FieldName != "" ? result.FieldName : "(Unlinked)";
                FieldID = result.FieldID;

                return true;
            }
            catch (Exception)
            {
                return false;
            }
        }
        
        public async Task<bool> UploadStandardMaps()
        {
            // Both uploads use the connection's CompanyID rather than the field's own, and pass
            // the IDs in a different order from SetNewFieldID.
            var result = await CFVUploadStandardMaps2Request.CFVUploadStandardMaps2(
                _serverConnection,
                    connectionInfo.CompanyID,
                    this.FarmID,
                    this.CFVFarmID,
                    this.CFVOrgID,
                    this.FieldID,
                    this.CFVFieldID);
            if (result == null)
                return false;
            if (result.Errors == true)
                return false;
            // True means only that a non-null reply without errors arrived; no other reply content
            // is checked.
            return true;
        }

        public async Task<bool> UploadFieldBoundary()
        {
            var result = await CFVUploadFieldBoundary2Request.CFVUploadFieldBoundary2(
                _serverConnection,
                this.connectionInfo.CompanyID,
                this.FarmID,
                this.CFVFarmID,
                this.CFVOrgID,
                this.FieldID,
                this.CFVFieldID);
            if (result == null)
                return false;
            if (result.Errors == true)
                return false;
            return true;
        }
    }
}
