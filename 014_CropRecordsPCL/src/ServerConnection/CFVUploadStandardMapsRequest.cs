/*
 * Sends a standard-maps upload request for a single field. The method copies the company, the farm
 * and the CFV org and farm IDs into the request and adds one entry linking the local field Guid to
 * its CFV field ID. It sends the request with no cancellation and returns the result DTO, or null
 * when the request wrapper reports failure.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using CropRecordsPCL.Sync;
using Newtonsoft.Json;

namespace CropRecordsPCL.ServerConnection
{
	public static class CFVUploadStandardMaps2Request
	{
		public static async Task<CFVUploadStandardMaps2ResultDTO> CFVUploadStandardMaps2(this MELLAREXServerConnection serverConnection, Guid companyID, Guid farmID, string cfvFarmID, string cfvOrgID, Guid fieldID, string cfvFieldID)
		{
			// AllFields is set to false so that only the Fields list is used, and the method puts
			// exactly one entry in it.
			var request = new CFVUploadStandardMaps2RequestDTO() { CompanyID = companyID, AllFields= false, FarmID= farmID, CFVFarmID = cfvFarmID, CFVOrgID=cfvOrgID  };
			var field = new ServerSync_ClimateFieldView_UploadStandardMaps_Field_Request_V1()
			{
				FieldID=fieldID,
				CFVFieldID=cfvFieldID
			};
			request.Fields.Add( field );

            var result = await serverConnection.SimpleServerRequest<CFVUploadStandardMaps2RequestDTO, CFVUploadStandardMaps2ResultDTO>(request, CancellationToken.None).ConfigureAwait(false);
            // A non-null return does not mean the upload worked, because the DTO has its own
            // Errors, Success and ErrorMessage, and those are not checked here.
            if ( !result.Success )
				return null;

			return result.Result;
		}
	}
	public class CFVUploadStandardMaps2RequestDTO
	{
		public bool AllFields { get; set; } = false;
		public Guid CompanyID { get; set; } = Guid.Empty;
		public string CFVOrgID { get; set; } = "";
		public Guid FarmID { get; set; } = Guid.Empty;
		public string CFVFarmID { get; set; } = "";
		public List<ServerSync_ClimateFieldView_UploadStandardMaps_Field_Request_V1> Fields { get; set; } = new List<ServerSync_ClimateFieldView_UploadStandardMaps_Field_Request_V1> ();
	}

	public class CFVUploadStandardMaps2ResultDTO
	{
		public bool Errors { get; set; } = false;
		public bool Success { get; set; } = false;
		public string ErrorMessage { get; set; } = "";

		public List<ServerSync_ClimateFieldView_UploadStandardMaps_Field_Result_V1> Fields { get; set; } = new List<ServerSync_ClimateFieldView_UploadStandardMaps_Field_Result_V1>();
	}
}
