/*
 * Fetches one client device file-sync error log by its ID.
 * UserManagementGetClientDeviceFileSyncErrorLog sends the ID in a request DTO, awaits
 * SimpleServerRequest and returns the result on transport success, null otherwise; the result
 * holds the log's description, upload time and full log text.
 */
using System;
using System.Text.Json;
using System.Threading.Tasks;

using Newtonsoft.Json;

using NodaTime;

using CropRecordsPCL.Sync;


namespace CropRecordsPCL.ServerConnection 
{
	public static class UserManagementGetClientDeviceFileSyncErrorLogRequest 
    {
		public static async Task<UserManagementGetClientDeviceFileSyncErrorLogResultDTO> UserManagementGetClientDeviceFileSyncErrorLog(
            this MELLAREXServerConnection serverConnection ,
            Guid clientDeviceFileSyncErrorLogID
        ) {
			var requestDTO = new UserManagementGetClientDeviceFileSyncErrorLogRequestDTO() {
				ClientDeviceFileSyncErrorLogID = clientDeviceFileSyncErrorLogID
			};

			var response = await serverConnection.SimpleServerRequest<
					UserManagementGetClientDeviceFileSyncErrorLogRequestDTO, 
					UserManagementGetClientDeviceFileSyncErrorLogResultDTO
				>(requestDTO).ConfigureAwait(false);

			if (!response.Success)
				return null;

			return response.Result;
		}
	}
	public class UserManagementGetClientDeviceFileSyncErrorLogRequestDTO 
	{
		public Guid ClientDeviceFileSyncErrorLogID { get; set; } = Guid.Empty;
	}
	public class UserManagementGetClientDeviceFileSyncErrorLogResultDTO 
	{
		public bool Errors { get; set; }
		public Guid ClientDeviceFileSyncErrorLogID { get; set; } = Guid.Empty;
		public string Description { get; set; } = "";
		/// <summary>
		/// A raw long tick count; converting it to a date is left to the caller.
		/// </summary>
		public long UploadDateTicks { get; set; }
		public string LogFileText { get; set; } = "";
	}
}
