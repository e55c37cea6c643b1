/*
 * Sends an organizations request with no data and returns the result DTO, or null when the wrapper
 * reports failure.
 */
using System;
using CropRecordsPCL.Sync;
using Newtonsoft.Json;


namespace CropRecordsPCL.ServerConnection
{
	public static class GetCFVOrganizationsRequest
	{
		public static async System.Threading.Tasks.Task<GetCFVOrganizationsResultDTO> GetCFVOrganizations( this MELLAREXServerConnection serverConnection )
		{
			var request = new GetCFVOrganizationsRequestDTO();

			var result = await serverConnection.SimpleServerRequest<GetCFVOrganizationsRequestDTO, GetCFVOrganizationsResultDTO>( request, System.Threading.CancellationToken.None ).ConfigureAwait( false );
			if( !result.Success )
				return null;

			return result.Result;
		}
	}

	public class GetCFVOrganizationsRequestDTO
	{
	}

	public class GetCFVOrganizationsResultDTO
	{
		/// <summary>
		/// This flag is the only member, so the result carries no organization data of its own.
		/// </summary>
		public bool Errors { get; set; } = false;
	}
}
