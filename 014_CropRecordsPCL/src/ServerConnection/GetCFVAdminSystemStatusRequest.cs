/*
 * Sends a status request with no data and returns the result DTO, or null when the request wrapper
 * reports failure.
 */
using System;
using CropRecordsPCL.Sync;
using Newtonsoft.Json;


namespace CropRecordsPCL.ServerConnection
{
	public static class GetCFVAdminSystemStatusRequest
	{
		public static async System.Threading.Tasks.Task<GetCFVAdminSystemStatusResultDTO> GetCFVAdminSystemStatus(this MELLAREXServerConnection serverConnection )
		{
			var request = new GetCFVAdminSystemStatusRequestDTO();

			var result = await serverConnection.SimpleServerRequest<GetCFVAdminSystemStatusRequestDTO, GetCFVAdminSystemStatusResultDTO>( request, System.Threading.CancellationToken.None ).ConfigureAwait( false );
			if( !result.Success )
				return null;

			return result.Result;
		}
	}

	public class GetCFVAdminSystemStatusRequestDTO
	{
	}

	public class GetCFVAdminSystemStatusResultDTO
	{
		/// <summary>
		/// This is the only member, so a successful call yields just this flag, which stays false
		/// unless the response sets it.
		/// </summary>
		public bool Errors { get; set; } = false;
	}
}
