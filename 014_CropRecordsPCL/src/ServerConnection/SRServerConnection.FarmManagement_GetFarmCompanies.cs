/*
 * Searches the server for farm companies that match a search string. The extension method sends
 * the string in a request DTO through SimpleServerRequest with no cancellation. It returns null on
 * a failed request and otherwise the result DTO with its Companies list.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using System.Threading;
using NLog;
using CropRecordsPCL.Sync;

namespace CropRecordsPCL.ServerConnection
{
	public static class FarmManagementGetFarmCompaniesRequest
	{
		public static async Task<FarmManagementGetFarmCompaniesResultDTO?> FarmManagementGetFarmCompanies(
			this MELLAREXServerConnection serverConnection,
			string searchString
			)
		{
			var payload = new FarmManagementGetFarmCompaniesRequestDTO()
			{
				SearchString = searchString
			};

			var result = await serverConnection.SimpleServerRequest<FarmManagementGetFarmCompaniesRequestDTO, FarmManagementGetFarmCompaniesResultDTO>(payload, CancellationToken.None).ConfigureAwait(false);

			if (!result.Success)
			{
				return null;
			}

			return result.Result;
		}
	}

	public class FarmManagementGetFarmCompaniesRequestDTO
	{
		public string SearchString { get; set; } = "";
	}

	public class FarmManagementGetFarmCompaniesResultDTO
	{
		public bool Errors { get; set; } = false;
		/// <summary>
		/// Starts as an empty list, so a result object built without companies holds an empty list
		/// rather than null.
		/// </summary>
		public List<ServerSync_FarmManagement_GetFarmCompanies_Company_Result_V1> Companies { get; set; } = new List<ServerSync_FarmManagement_GetFarmCompanies_Company_Result_V1>();
	}
}
