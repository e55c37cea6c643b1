/*
 * Links a CFV farm to a local farm for one company. The method sends the company, the CFV org and
 * farm IDs and the new farm Guid, and returns the result DTO with the farm data. It returns null
 * when the request wrapper does not succeed.
 */
using System;
using System.Threading.Tasks;
using CropRecordsPCL.Sync;
using Newtonsoft.Json;

namespace CropRecordsPCL.ServerConnection
{
	public static class SetCFVOrgFarmSettings2Request
	{
		/// <summary>
		/// cfvOrgID and cfvFarmID are both strings, so swapping them at a call site compiles
		/// without warning.
		/// </summary>
		public static async System.Threading.Tasks.Task<SetCFVOrgFarmSettings2ResultDTO> SetCFVOrgFarmSettings2( this MELLAREXServerConnection serverConnection, Guid companyID, string cfvOrgID, string cfvFarmID, Guid newFarmID )
		{
			var request = new SetCFVOrgFarmSettings2RequestDTO()
			{
				CompanyID = companyID,
				CFVOrgID = cfvOrgID,
				CFVFarmID = cfvFarmID,
				NewFarmID = newFarmID
			};

			var result = await serverConnection.SimpleServerRequest<SetCFVOrgFarmSettings2RequestDTO, SetCFVOrgFarmSettings2ResultDTO>( request, System.Threading.CancellationToken.None ).ConfigureAwait( false );
			if( !result.Success )
				return null;

			return result.Result;
		}
	}

	public class SetCFVOrgFarmSettings2RequestDTO
	{
		public Guid CompanyID { get; set; } = Guid.Empty;
		public string CFVOrgID { get; set; } = "";
		public string CFVFarmID { get; set; } = "";
		public Guid NewFarmID { get; set; } = Guid.Empty;
	}

	public class SetCFVOrgFarmSettings2ResultDTO
	{
		public bool Errors { get; set; } = false;
		public bool Success { get; set; } = false;
		public string ErrorMessage { get; set; } = "";
		/// <summary>
		/// Starts as a new empty instance, so Farm is not null even when the response carries no
		/// farm.
		/// </summary>
		public ServerSync_ClimateFieldView_GetConfiguration_Farm_Result_V1 Farm { get; set; } = new ServerSync_ClimateFieldView_GetConfiguration_Farm_Result_V1();
	}
}
