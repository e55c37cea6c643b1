/*
 * Fetches the CFV configuration for one company. The method sends the company ID and a refresh
 * flag. The result lists the CFV organizations alongside CropRecords companies, or is null when
 * the request fails.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using CropRecordsPCL.Models;
using CropRecordsPCL.Sync;
using Newtonsoft.Json;

namespace CropRecordsPCL.ServerConnection
{
    public static class GetCFVConfiguration2Request
    {
        public static async System.Threading.Tasks.Task<GetCFVConfiguration2ResultDTO> GetCFVConfiguration2( this MELLAREXServerConnection serverConnection, Guid companyID, bool refreshData )
        {
            var request = new GetCFVConfiguration2RequestDTO() { CompanyID = companyID, RefreshData = refreshData };

            var result = await serverConnection.SimpleServerRequest<GetCFVConfiguration2RequestDTO, GetCFVConfiguration2ResultDTO>( request, System.Threading.CancellationToken.None ).ConfigureAwait( false );
            if( !result.Success )
                return null;

            return result.Result;
        }
    }

    public class GetCFVConfiguration2RequestDTO
    {
        public Guid CompanyID { get; set; } = Guid.Empty;
        /// <summary>
        /// Defaults to true, so a DTO built without setting this flag asks for refreshed data. The
        /// extension method always sets it from its argument.
        /// </summary>
        public bool RefreshData { get; set; } = true;
    }

    public class GetCFVConfiguration2ResultDTO
    {
        public bool Errors { get; set; } = false;
        public bool Success { get; set; } = false;
        public Guid CompanyID { get; set; } = Guid.Empty;
        public string ErrorMessage { get; set; } = "";
        /// <summary>
        /// Starts as an empty list, so callers can iterate it without a null check unless the
        /// response replaces it with null.
        /// </summary>
        public List<ServerSync_ClimateFieldView_GetConfiguration_Organization_Result_V1> Organizations { get; set; } = new List<ServerSync_ClimateFieldView_GetConfiguration_Organization_Result_V1>();

        /// <summary>
        /// CropRecordsCompanies is a public field, not a property. JsonProperty marks it for
        /// Newtonsoft.Json, so it is read and written like the properties above.
        /// </summary>
        [ Newtonsoft.Json.JsonProperty() ]
        public List<ServerSync_ClimateFieldView_GetConfiguration_CropRecordsCompany_Result_V1> CropRecordsCompanies = new List<ServerSync_ClimateFieldView_GetConfiguration_CropRecordsCompany_Result_V1>();
    }
}
