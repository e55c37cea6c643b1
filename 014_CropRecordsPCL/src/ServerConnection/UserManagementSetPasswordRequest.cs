/*
 * Sets a user's password by sending the user name and a password hash. UserManagementSetPassword
 * awaits SimpleServerRequest and returns the result on transport success, null otherwise; the
 * result's Success and Errors report the server's outcome.
 */
using System;
using System.Text.Json;
using System.Threading.Tasks;

using Newtonsoft.Json;

using NodaTime;

using CropRecordsPCL.Sync;


namespace CropRecordsPCL.ServerConnection 
{
	public static class UserManagementSetPasswordRequest 
    {
		public static async Task<UserManagementSetPasswordResultDTO> UserManagementSetPassword(
        this MELLAREXServerConnection serverConnection ,
            string userName ,
            string passwordHash) {
			// passwordHash goes out exactly as passed; nothing here hashes, trims or checks it, so
			// the caller must supply the final value.
			var requestDTO = new UserManagementSetPasswordRequestDTO() {
                UserName = userName,
                PasswordHash = passwordHash
			};

			var response = await serverConnection.SimpleServerRequest<
					UserManagementSetPasswordRequestDTO, 
					UserManagementSetPasswordResultDTO
				>(requestDTO).ConfigureAwait(false);

			if (!response.Success)
				return null;

			return response.Result;
		}
	}
	public class UserManagementSetPasswordRequestDTO 
	{
        public string UserName { get; set; } = "";
        public string PasswordHash { get; set; } = "";
	}
    public class UserManagementSetPasswordResultDTO 
    {
        public bool Errors { get; set; }
        public bool Success { get; set; }
    }
}
