/*
 * Gets the CFV connection status for one company, including token validity and expiry. It returns
 * null when the request wrapper does not report success.
 */
using System;
using CropRecordsPCL.Sync;
using Newtonsoft.Json;


namespace CropRecordsPCL.ServerConnection
{
	public static class GetCFVStatus2Request
	{
		public static async System.Threading.Tasks.Task<GetCFVStatus2ResultDTO> GetCFVStatus2( this MELLAREXServerConnection serverConnection, Guid companyID )
		{
			var request = new GetCFVStatus2RequestDTO() { CompanyID = companyID };

			var result = await serverConnection.SimpleServerRequest<GetCFVStatus2RequestDTO, GetCFVStatus2ResultDTO>( request, System.Threading.CancellationToken.None ).ConfigureAwait( false );
			if( !result.Success )
				return null;

			return result.Result;
		}

	}

	public class GetCFVStatus2RequestDTO
	{
		public Guid CompanyID { get; set; } = Guid.Empty;
	}

	public class GetCFVStatus2ResultDTO
	{
		public bool Errors { get; set; } = false;
		public bool Success { get; set; } = false;
		public Guid CompanyID { get; set; } = Guid.Empty;
		/// <summary>
		/// Starts true, unlike the other flags, so a result whose ValidToken is never set reads as
		/// valid. TokenExpiry is kept as a plain string and is not parsed here.
		/// </summary>
		public bool ValidToken { get; set; } = true;
		public string TokenExpiry { get; set; } = "";
		public string ErrorMessage { get; set; } = "";
	}
}
