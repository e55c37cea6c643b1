/*
 * Searches users by a text string. UserManagementGetUsers puts the search string into a request
 * DTO, awaits SimpleServerRequest and returns the result on transport success, null otherwise; the
 * Users list starts empty and Errors reports a server-side problem.
 */
using System;
using System.Text.Json;
using System.Threading.Tasks;
using System.Collections.Generic;

using Newtonsoft.Json;

using NodaTime;

using CropRecordsPCL.Sync;


namespace CropRecordsPCL.ServerConnection 
{
	public static class UserManagementGetUsersRequest 
    {
		/// <summary>
		/// searchString is sent as passed, with no trimming, and a null value replaces the ""
		/// default.
		/// </summary>
		public static async Task<UserManagementGetUsersResultDTO> UserManagementGetUsers(
            this MELLAREXServerConnection serverConnection ,
            string searchString) {
			var requestDTO = new UserManagementGetUsersRequestDTO() {
                SearchString = searchString
			};

			var response = await serverConnection.SimpleServerRequest<
					UserManagementGetUsersRequestDTO, 
					UserManagementGetUsersResultDTO
				>(requestDTO).ConfigureAwait(false);

			if (!response.Success)
				return null;

			return response.Result;
		}
	}
	public class UserManagementGetUsersRequestDTO 
	{
       public string SearchString { get; set; } = "";
	}
	public class UserManagementGetUsersResultDTO 
	{
        public bool Errors { get; set; }
        public List<ServerSync_UserManagement_GetUsers_Result_User_V1> Users { get; set; } = new List<ServerSync_UserManagement_GetUsers_Result_User_V1>();
	}
}
