/*
 * Sends a boundary upload request for exactly one field. The extension method fills a request DTO
 * with the company, the farm and the CFV org and farm IDs. It adds a single entry pairing the
 * local field Guid with its CFV field ID, then passes the request and result types to
 * SimpleServerRequest. It returns the server's result DTO, or null when the call is not
 * successful.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using CropRecordsPCL.Sync;
using Newtonsoft.Json;

namespace CropRecordsPCL.ServerConnection
{
	public static class CFVUploadFieldBoundary2Request
	{
		public static async Task<CFVUploadFieldBoundary2ResultDTO> CFVUploadFieldBoundary2(this MELLAREXServerConnection serverConnection, Guid companyID, Guid farmID, string cfvFarmID, string cfvOrgID, Guid fieldID,  string cfvFieldID)
		{
			// AllFields is set to false so that the request is limited to the entries in Fields,
			// and that list holds only the one field added below.
			var request = new CFVUploadFieldBoundary2RequestDTO() { CompanyID = companyID, AllFields= false, FarmID = farmID, CFVFarmID=cfvFarmID, CFVOrgID=cfvOrgID };
			var field = new ServerSync_ClimateFieldView_UploadFieldBoundary_Field_Request_V1()
			{
				FieldID=fieldID,
				CFVFieldID=cfvFieldID
			};
			request.Fields.Add( field );

            var result = await serverConnection.SimpleServerRequest<CFVUploadFieldBoundary2RequestDTO, CFVUploadFieldBoundary2ResultDTO>(request, CancellationToken.None).ConfigureAwait(false);
            // Only the wrapper's Success is checked here. A returned DTO can still have Errors
            // set, or its own Success false, so callers must check those too.
            if ( !result.Success )
				return null;

			return result.Result;
		}

	}
	public class CFVUploadFieldBoundary2RequestDTO
	{
		public bool AllFields { get; set; } = false;
		public Guid CompanyID { get; set; } = Guid.Empty;
		public string CFVOrgID { get; set; } = "";
		public Guid FarmID { get; set; } = Guid.Empty;
		public string CFVFarmID { get; set; } = "";
		public List<ServerSync_ClimateFieldView_UploadFieldBoundary_Field_Request_V1> Fields { get; set; } = new List<ServerSync_ClimateFieldView_UploadFieldBoundary_Field_Request_V1>();
	}

	public class CFVUploadFieldBoundary2ResultDTO
	{
		public bool Errors { get; set; } = false;
		public bool Success { get; set; } = false;
		public string ErrorMessage { get; set; } = "";

		public List<ServerSync_ClimateFieldView_UploadFieldBoundary_Field_Result_V1> Fields { get; set; } = new List<ServerSync_ClimateFieldView_UploadFieldBoundary_Field_Result_V1>();
	}
}
