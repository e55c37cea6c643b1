/*
 * Links one CFV field to a local field within a company and farm. The method copies the company,
 * the farm, the CFV org, farm and field IDs, and the new field Guid into a request DTO. It sends
 * the request with no cancellation and returns the result DTO with the field's ID and name, or
 * null when the wrapper fails.
 */
using System;
using System.Threading;
using System.Threading.Tasks;
using CropRecordsPCL.Sync;
using Newtonsoft.Json;

namespace CropRecordsPCL.ServerConnection
{
	public static class SetCFVOrgFarmFieldSettings2Request
	{
		/// <summary>
		/// cfvOrgID, cfvFarmID and cfvFieldID are all strings, so passing them in the wrong order
		/// still compiles. Keep them in org, farm, field order.
		/// </summary>
		public static async System.Threading.Tasks.Task<SetCFVOrgFarmFieldSettings2ResultDTO> SetCFVOrgFarmFieldSettings2( this MELLAREXServerConnection serverConnection, Guid companyID, Guid farmID, string cfvOrgID, string cfvFarmID, string cfvFieldID, Guid newFieldID )
		{
			var request = new SetCFVOrgFarmFieldSettings2RequestDTO()
			{
				CompanyID = companyID,
				CFVOrgID = cfvOrgID,
				CFVFarmID = cfvFarmID,
				CFVFieldID = cfvFieldID,
				NewFieldID = newFieldID,
				FarmID = farmID
			};

            var result = await serverConnection.SimpleServerRequest<SetCFVOrgFarmFieldSettings2RequestDTO, SetCFVOrgFarmFieldSettings2ResultDTO>(request, CancellationToken.None).ConfigureAwait(false);
			// Null only reflects the wrapper; the returned DTO's own Errors and Success still need
			// checking.
			if( !result.Success )
				return null;

			return result.Result;
		}
	}

	public class SetCFVOrgFarmFieldSettings2RequestDTO
	{
		public Guid CompanyID { get; set; } = Guid.Empty;
		public Guid FarmID { get; set; } = Guid.Empty;
		public string CFVOrgID { get; set; } = "";
		public string CFVFarmID { get; set; } = "";
		public string CFVFieldID { get; set; } = "";
		public Guid NewFieldID { get; set; } = Guid.Empty;
	}

	public class SetCFVOrgFarmFieldSettings2ResultDTO
	{
		public bool Errors { get; set; } = false;
		public bool Success { get; set; } = false;
		public Guid FieldID { get; set; } = Guid.Empty;
		public string FieldName { get; set; } = "";
		public string ErrorMessage { get; set; } = "";
	}
}
