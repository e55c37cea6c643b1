/*
 * Requests the CFV login URL for one company and returns the result DTO holding it, or null if the
 * request wrapper reports no success.
 */
using System;
using CropRecordsPCL.Sync;
using Newtonsoft.Json;


namespace CropRecordsPCL.ServerConnection
{
	public static class GetCFVLoginURLRequest
	{
		public static async System.Threading.Tasks.Task<GetCFVLoginURLResultDTO> GetCFVLoginURL(this MELLAREXServerConnection serverConnection,  Guid companyID )
		{
			var request = new GetCFVLoginURLRequestDTO() { CompanyID = companyID};

			var result = await serverConnection.SimpleServerRequest<GetCFVLoginURLRequestDTO, GetCFVLoginURLResultDTO>( request, System.Threading.CancellationToken.None ).ConfigureAwait( false );
			if( !result.Success )
				return null;

			return result.Result;
		}


	}

	public class GetCFVLoginURLRequestDTO
	{
		public Guid CompanyID { get; set; } = Guid.Empty;
	}

	public class GetCFVLoginURLResultDTO
	{
		public bool Errors { get; set; } = false;
		public Guid CompanyID { get; set; } = Guid.Empty;
		/// <summary>
		/// Empty by default, so an empty value means no URL was supplied. Check Errors and
		/// ErrorMessage before using it.
		/// </summary>
		public string LoginURL { get; set; } = "";
		public string ErrorMessage { get; set; } = "";
	}
}
