/*
 * Sends a change to a farm company's name and VRExpiry value to the server and returns the
 * server's reply. The extension method packs its arguments into the request DTO and sends it
 * through SimpleServerRequest with no cancellation. It returns null when the request wrapper
 * reports failure and otherwise returns the wrapper's result object.
 */
using System;
using System.Threading.Tasks;
using System.Threading;
using NLog;

namespace CropRecordsPCL.ServerConnection
{
	public static class FarmManagementEditFarmCompanyRequest
	{
		public static async Task<FarmManagementEditFarmCompanyResultDTO?> FarmManagementEditFarmCompany(
			this MELLAREXServerConnection serverConnection,
			Guid companyID,
			string companyName,
			long vrExpiry
			)
		{
			var payload = new FarmManagementEditFarmCompanyRequestDTO()
			{
				CompanyID = companyID,
				CompanyName = companyName,
				VRExpiry = vrExpiry
			};

			var result = await serverConnection.SimpleServerRequest<FarmManagementEditFarmCompanyRequestDTO, FarmManagementEditFarmCompanyResultDTO>(payload, CancellationToken.None).ConfigureAwait(false);

			// Only the wrapper's Success decides the return; the Errors flag inside a returned DTO
			// reaches the caller unread.
			if (!result.Success)
			{
				return null;
			}

			return result.Result;
		}
	}

	public class FarmManagementEditFarmCompanyRequestDTO
	{
		public Guid CompanyID { get; set; } = Guid.Empty;
		public string CompanyName { get; set; } = "";
		public long VRExpiry { get; set; } = 0;
	}

	public class FarmManagementEditFarmCompanyResultDTO
	{
		public bool Errors { get; set; } = false;
		public Guid CompanyID { get; set; } = Guid.Empty;
		public string CompanyName { get; set; } = "";
		public long VRExpiry { get; set; }
	}
}
