/*
 * Links a CFV organization to a local company. The method sends the current company ID, the CFV
 * org ID and the new company ID. The result returns the company's ID and name with two farm lists,
 * one of CFV farms and one of CropRecords farms. It returns null when the request wrapper fails.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using CropRecordsPCL.Sync;
using Newtonsoft.Json;


namespace CropRecordsPCL.ServerConnection
{
    public static class SetCFVOrgSettings2Request
    {
        /// <summary>
        /// companyID and newCompanyID are both Guids, so their order must not be swapped. The first
        /// goes to CompanyID and the second to NewCompanyID.
        /// </summary>
        public static async System.Threading.Tasks.Task<SetCFVOrgSettings2ResultDTO> SetCFVOrgSettings2( this MELLAREXServerConnection serverConnection, Guid companyID, string cfvOrgID, Guid newCompanyID )
        {
            var request = new SetCFVOrgSettings2RequestDTO()
            {
                CompanyID = companyID,
                CFVOrgID = cfvOrgID,
                NewCompanyID = newCompanyID
            };

            var result = await serverConnection.SimpleServerRequest<SetCFVOrgSettings2RequestDTO, SetCFVOrgSettings2ResultDTO>( request, CancellationToken.None ).ConfigureAwait( false );
            if( !result.Success )
                return null;

            return result.Result;
        }
    }

    public class SetCFVOrgSettings2RequestDTO
    {
        public Guid CompanyID { get; set; } = Guid.Empty;
        public string CFVOrgID { get; set; } = "";
        public Guid NewCompanyID { get; set; } = Guid.Empty;
    }

    public class SetCFVOrgSettings2ResultDTO
    {
        public bool Errors { get; set; } = false;
        public bool Success { get; set; } = false;
        public Guid CompanyID { get; set; } = Guid.Empty;
        public string CompanyName { get; set; } = "";
        public string ErrorMessage { get; set; } = "";

        /// <summary>
        /// Farms and CRFarms are public fields, not properties, and they carry no JsonProperty
        /// attribute. Whether they are filled depends on the serializer including fields; otherwise
        /// they stay empty lists.
        /// </summary>
        public List<ServerSync_ClimateFieldView_GetConfiguration_Farm_Result_V1> Farms = new List<ServerSync_ClimateFieldView_GetConfiguration_Farm_Result_V1>();

        public List<ServerSync_ClimateFieldView_GetConfiguration_CropRecordsFarm_Result_V1> CRFarms = new List<ServerSync_ClimateFieldView_GetConfiguration_CropRecordsFarm_Result_V1>();
    }

}
