/*
 * Loads one user's full account record by user name. UserManagementGetUserData sends the name,
 * awaits SimpleServerRequest and returns the result on transport success, null otherwise. The
 * result bundles feature flags, identity, contact details, company fields, admin permission
 * strings, linked contacts, client devices and the user's settings; most of its boolean flags
 * mirror the nullable ones UserManagementSaveUserData can change.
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
	public static class UserManagementGetUserDataRequest
    {
		public static async Task<UserManagementGetUserDataResultDTO> UserManagementGetUserData(
        this MELLAREXServerConnection serverConnection ,
        string userName) {
			var requestDTO = new UserManagementGetUserDataRequestDTO() {
                UserName = userName
			};

			var response = await serverConnection.SimpleServerRequest<
					UserManagementGetUserDataRequestDTO, 
					UserManagementGetUserDataResultDTO
				>(requestDTO).ConfigureAwait(false);

			if (!response.Success)
				return null;

			return response.Result;
		}
	}
	public class UserManagementGetUserDataRequestDTO 
	{
        public string UserName { get; set; } = "";
	}
	public class UserManagementGetUserDataResultDTO 
	{
        public bool Errors { get; set; }

        /// <summary>
        /// Plain bools default to false, so a flag that is never set reads as false.
        /// </summary>
        public bool AccountDisabled { get; set; }
        public bool IsAdministrator { get; set; }
        public bool Verified { get; set; }
        public bool IsSwatMapsGenerationEnabled { get; set; }
        public bool IsQualeVexEnabled { get; set; }
        public bool IsSwatMapBuilderEnabled { get; set; }
        public bool IsBeldavioEmployee { get; set; }
        public bool QualeVexShowAllMaps { get; set; }
        public bool YPPAdmin { get; set; }
        public bool YPPEditingEnabled { get; set; }
        public bool ElnoRexMachineLearningEditingEnabled { get; set; }
        public bool RxExportEnabled { get; set; }

        public string UserName { get; set; } = "";
        public Guid UserID { get; set; } = Guid.Empty;
        public Guid ContactID { get; set; } = Guid.Empty;
        public string UserTimeZone { get; set; } = "";
        public string UserType { get; set; } = "";
        
        /// <summary>
        /// The Contacts, ClientDevices and UserSettings lists start empty, so a constructed DTO can
        /// be enumerated without null checks.
        /// </summary>
        public List<ServerSync_UserManagement_GetUserData_Contact_V1> Contacts { get; set; } = new List<ServerSync_UserManagement_GetUserData_Contact_V1>();

        public string FirstName { get; set; } = "";
        public string LastName { get; set; } = "";
        public string HomePhone { get; set; } = "";
        public string BusinessPhone { get; set; } = "";
        public string Cellular { get; set; } = "";
        public string Fax { get; set; } = "";
        public string AddressLine1 { get; set; } = "";
        public string AddressLine2 { get; set; } = "";
        public string City { get; set; } = "";
        public string Province { get; set; } = "";
        public string PostalCode { get; set; } = "";
        public string Email { get; set; } = "";
        public string Email2 { get; set; } = "";

        [Obsolete("20251103  can remove this once the next desktop version is deployed")]
        public Guid CompanyID { get; set; } = Guid.Empty;

        public string CompanyName { get; set; } = "";

        public string CompanyType { get; set; } = "";

        /// <summary>
        /// Permissions are plain strings; their format is not parsed here.
        /// </summary>
        public string AdminCropPermissions { get; set; } = "";
        public string AdminWeedPermissions { get; set; } = "";
        public string AdminHerbicidePermissions { get; set; } = "";

        public List<ServerSync_UserManagement_GetUserData_Device_User_V1> ClientDevices { get; set; } = new List<ServerSync_UserManagement_GetUserData_Device_User_V1>();

        /// <summary>
        /// Each string is one setting; UserManagementSaveUserData adds or removes at most one per
        /// call.
        /// </summary>
        public List<string> UserSettings { get; set; } = new List<string>();
    }
}
