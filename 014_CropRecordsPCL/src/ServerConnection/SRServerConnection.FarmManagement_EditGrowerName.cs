/*
 * Asks the server to rename a grower company and, optionally, its file-sync root and directory
 * names, then returns the server's reply. The extension method copies its arguments into the
 * request DTO and sends it through SimpleServerRequest with no cancellation. A failed request
 * yields null; otherwise the caller gets the result DTO, which echoes the company's name and
 * directory values.
 */
using System;
using System.Threading.Tasks;
using System.Threading;
using NLog;

namespace CropRecordsPCL.ServerConnection
{
	public static class FarmManagementEditGrowerNameRequest
	{
		public static async Task<FarmManagementEditGrowerNameResultDTO?> FarmManagementEditGrowerName(
			this MELLAREXServerConnection serverConnection,
			Guid companyID,
			string newCompanyName,
			string newFileSyncRootDirectoryName = "",
			string newFileSyncDirectoryName = ""
			)
		{
			var payload = new FarmManagementEditGrowerNameRequestDTO()
			{
				CompanyID = companyID,
				NewCompanyName = newCompanyName,
				NewFileSyncRootDirectoryName = newFileSyncRootDirectoryName,
				NewFileSyncDirectoryName = newFileSyncDirectoryName
			};

			var result = await serverConnection.SimpleServerRequest<FarmManagementEditGrowerNameRequestDTO, FarmManagementEditGrowerNameResultDTO>(payload, CancellationToken.None).ConfigureAwait(false);

			if (!result.Success)
			{
				return null;
			}

			return result.Result;
		}
	}

	public class FarmManagementEditGrowerNameRequestDTO
	{
		public Guid CompanyID { get; set; } = Guid.Empty;
		public string NewCompanyName { get; set; } = "";
		public string NewFileSyncRootDirectoryName { get; set; } = "";
		public string NewFileSyncDirectoryName { get; set; } = "";
	}

	public class FarmManagementEditGrowerNameResultDTO
	{
		public bool Errors { get; set; } = false;
		public Guid CompanyID { get; set; } = Guid.Empty;
		public string CompanyName { get; set; } = "";
		public string FileSyncRootDirectoryName { get; set; } = "";
		public string FileSyncDirectoryName { get; set; } = "";
	}
}
