/*
 * Loads one farm company by ID, including its Disabled flag, file-sync directory names, VRExpiry
 * value and farm list. The extension method sends the ID in a request DTO through
 * SimpleServerRequest with no cancellation. It returns null when the request wrapper reports
 * failure and otherwise the result DTO.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using System.Threading;
using NLog;
using CropRecordsPCL.Sync;

namespace CropRecordsPCL.ServerConnection
{
	public static class FarmManagementGetFarmCompanyRequest
	{
		public static async Task<FarmManagementGetFarmCompanyResultDTO?> FarmManagementGetFarmCompany(
			this MELLAREXServerConnection serverConnection,
			Guid companyID
			)
		{
			var payload = new FarmManagementGetFarmCompanyRequestDTO()
			{
				CompanyID = companyID
			};

			var result = await serverConnection.SimpleServerRequest<FarmManagementGetFarmCompanyRequestDTO, FarmManagementGetFarmCompanyResultDTO>(payload, CancellationToken.None).ConfigureAwait(false);

			if (!result.Success)
			{
				return null;
			}

			return result.Result;
		}
	}

	public class FarmManagementGetFarmCompanyRequestDTO
	{
		public Guid CompanyID { get; set; } = Guid.Empty;
	}

	public class FarmManagementGetFarmCompanyResultDTO
	{
		public bool Errors { get; set; } = false;
		public bool Disabled { get; set; } = false;
		public Guid CompanyID { get; set; } = Guid.Empty;
		public string CompanyName { get; set; } = "";
		public string FileSyncRootDirectoryName { get; set; } = "";
		public string FileSyncDirectoryName { get; set; } = "";
		public long VRExpiry { get; set; } = 0;
		/// <summary>
		/// Starts as an empty list, so a result object built without farms holds an empty list
		/// rather than null.
		/// </summary>
		public List<ServerSync_FarmManagement_GetFarmCompany_Farm_V1> FarmList { get; set; } = new List<ServerSync_FarmManagement_GetFarmCompany_Farm_V1>();
	}
}
