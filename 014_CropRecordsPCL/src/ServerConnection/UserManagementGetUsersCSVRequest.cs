/*
 * Fetches the user list as CSV text: UserManagementGetUsersCSV sends an empty request DTO, awaits
 * SimpleServerRequest and returns the result on transport success, null otherwise. CSVData arrives
 * as one string, "" by default, and is not parsed here.
 */
using System;
using System.Text.Json;
using System.Threading.Tasks;

using CropRecordsPCL.Sync;


namespace CropRecordsPCL.ServerConnection 
{
	public static class UserManagementGetUsersCSVRequest 
    {
		public static async Task<UserManagementGetUsersCSVResultDTO> UserManagementGetUsersCSV(this MELLAREXServerConnection serverConnection) {
			var requestDTO = new UserManagementGetUsersCSVRequestDTO();

			var response = await serverConnection.SimpleServerRequest<
					UserManagementGetUsersCSVRequestDTO, 
					UserManagementGetUsersCSVResultDTO
				>(requestDTO).ConfigureAwait(false);

			if (!response.Success)
				return null;

			return response.Result;
		}
	}
	public class UserManagementGetUsersCSVRequestDTO 
	{}
	public class UserManagementGetUsersCSVResultDTO 
	{
        public bool Errors { get; set; }
        public string CSVData { get; set; } = "";
	}
}
