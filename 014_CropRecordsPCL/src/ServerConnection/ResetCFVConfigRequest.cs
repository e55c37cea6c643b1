/*
 * Sends a CFV configuration reset for one company and returns the result DTO, or null when the
 * request wrapper does not succeed.
 */
using System;
using System.Threading.Tasks;
using CropRecordsPCL.Sync;
using Newtonsoft.Json;

namespace CropRecordsPCL.ServerConnection
{
	public static class ResetCFVConfig2Request
	{
		public static async System.Threading.Tasks.Task<ResetCFVConfig2ResultDTO> ResetCFVConfig2( this MELLAREXServerConnection serverConnection, Guid companyID )
		{
			var request = new ResetCFVConfig2RequestDTO() { CompanyID = companyID };

			var result = await serverConnection.SimpleServerRequest<ResetCFVConfig2RequestDTO, ResetCFVConfig2ResultDTO>( request, System.Threading.CancellationToken.None ).ConfigureAwait( false );
			if( !result.Success )
				return null;

			return result.Result;
		}
	}

	public class ResetCFVConfig2RequestDTO
	{
		public Guid CompanyID { get; set; } = Guid.Empty;
	}

	public class ResetCFVConfig2ResultDTO
	{
		/// <summary>
		/// The result has no Success member, unlike several siblings here, so Errors and
		/// ErrorMessage are the only outcome signals once the call returns.
		/// </summary>
		public bool Errors { get; set; } = false;
		public Guid CompanyID { get; set; } = Guid.Empty;
		public string ErrorMessage { get; set; } = "";
	}
}
