/*
 * Looks up a contact's first and last name, user name and company name.
 * UserManagementGetContactData sends both IDs, awaits SimpleServerRequest and returns the result
 * on transport success, null otherwise; the result's own Success, Errors and ErrorMessage report
 * the server-side outcome.
 */
using System;
using System.Text.Json;
using System.Threading.Tasks;

using Newtonsoft.Json;

using NodaTime;

using CropRecordsPCL.Sync;


namespace CropRecordsPCL.ServerConnection 
{
	public static class UserManagementGetContactDataRequest 
    {
		/// <summary>
		/// Both parameters are Guids in the order contactID then userID, so swapped arguments
		/// compile silently and query the wrong pair.
		/// </summary>
		public static async Task<UserManagementGetContactDataResultDTO> UserManagementGetContactData(
            this MELLAREXServerConnection serverConnection ,
            Guid contactID ,
            Guid userID) {
			var requestDTO = new UserManagementGetContactDataRequestDTO() {
                ContactID = contactID ,
                UserID = userID
			};

			var response = await serverConnection.SimpleServerRequest<
					UserManagementGetContactDataRequestDTO, 
					UserManagementGetContactDataResultDTO
				>(requestDTO).ConfigureAwait(false);

			if (!response.Success)
				return null;

			return response.Result;
		}
	}
	public class UserManagementGetContactDataRequestDTO 
	{
        public Guid UserID { get; set; } = Guid.Empty;
		public Guid ContactID { get; set; } = Guid.Empty;
	}

	public class UserManagementGetContactDataResultDTO
	{
		public bool Errors { get; set; }
		public bool Success { get; set; }
		public string ErrorMessage { get; set; } = "";
		public string FirstName { get; set; } = "";
		public string LastName { get; set; } = "";
		public string UserName { get; set; } = "";
		public string CompanyName { get; set; } = "";
	}
}
