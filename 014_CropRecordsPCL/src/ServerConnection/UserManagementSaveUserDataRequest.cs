/*
 * Saves changes to one user's account as a partial update. UserManagementSaveUserData takes two
 * required IDs and many optional nullable arguments, copies only the non-null ones onto a
 * UserManagement_SaveUserData_Request_V1, wraps that in UserManagementSaveUserDataRequestDTO,
 * awaits SimpleServerRequest and returns the result on transport success, null otherwise. Callers
 * name just the fields they change; for example, UserManagementSaveUserData(conn, userId,
 * contactId, accountDisabled: true) sets only AccountDisabled beyond the two IDs.
 */
using System;
using System.Text.Json;
using System.Threading.Tasks;

using Newtonsoft.Json;

using NodaTime;

using CropRecordsPCL.Sync;


namespace CropRecordsPCL.ServerConnection 
{
	public static class UserManagementSaveUserDataRequest 
    {
		public static async Task<UserManagementSaveUserDataResultDTO> UserManagementSaveUserData(
            this MELLAREXServerConnection serverConnection ,

            Guid userID ,
            Guid contactID ,

            bool? accountDisabled = null ,
            string userTimeZone = null ,
            string deletionStatus = null ,

            string firstName = null ,
            string lastName = null ,
            string homePhone = null ,
            string businessPhone = null ,
            string cellular = null ,
            string fax = null ,
            string addressLine1 = null ,
            string addressLine2 = null ,
            string city = null ,
            string province = null ,
            string postalCode = null ,
            string email = null ,
            string email2 = null ,

            bool? isAdministrator = null ,

            string adminCropPermissions = null,
            string adminWeedPermissions = null,
            string adminHerbicidePermissions = null,

            bool? isSwatMapGenerationEnabled = null ,
            bool? isQualeVexEnabled = null ,
            bool? isSwatMapBuilderEnabled = null ,
            bool? isBeldavioEmployee = null ,
            bool? qualeVexShowAllMaps = null ,
            bool? yppAdmin = null ,
            bool? yppEditingEnabled = null ,
            bool? elnoRexMachineLearningEditingEnabled = null ,
            bool? rxExportEnabled = null ,

            string userSettingToAdd = null ,
            string userSettingToRemove = null
            ) {

            // The two IDs are always set; every other property keeps whatever value the V1 request
            // type gives it unless the matching argument is non-null.
            UserManagement_SaveUserData_Request_V1 requestBody = new UserManagement_SaveUserData_Request_V1() {
                UserID = userID,
                ContactID = contactID
            };
            
            // Nullable bools separate "not given" (null) from an explicit false: accountDisabled:
            // false is copied and sets AccountDisabled to false, while leaving it out leaves the
            // property untouched.
            if (accountDisabled != null)
                requestBody.AccountDisabled = accountDisabled.Value;
            // String arguments are tested only against null, so an empty string is copied:
            // homePhone: "" sets HomePhone to "", unlike the settings handled below.
            if (userTimeZone != null)
                requestBody.UserTimeZone = userTimeZone;
            if (deletionStatus != null)
                requestBody.DeletionStatus = deletionStatus;
            if (firstName != null)
                requestBody.FirstName = firstName;
            if (lastName != null)
                requestBody.LastName = lastName;
            if (homePhone != null)
                requestBody.HomePhone = homePhone;
            if (businessPhone != null)
                requestBody.BusinessPhone = businessPhone;
            if (cellular != null)
                requestBody.Cellular = cellular;
            if (fax != null)
                requestBody.Fax = fax;
            if (addressLine1 != null)
                requestBody.AddressLine1 = addressLine1;
            if (addressLine2 != null)
                requestBody.AddressLine2 = addressLine2;
            if (city != null)
                requestBody.City = city;
            if (province != null)
                requestBody.Province = province;
            if (postalCode != null)
                requestBody.PostalCode = postalCode;
            if (email != null)
                requestBody.Email = email;
            if (email2 != null)
                requestBody.Email2 = email2;

            if (isAdministrator != null)
                requestBody.IsAdministrator = isAdministrator.Value;

            // Permission strings are copied verbatim; no format check happens here.
            if (adminCropPermissions != null)
                requestBody.AdminCropPermissions = adminCropPermissions;
            if (adminWeedPermissions != null)
                requestBody.AdminWeedPermissions = adminWeedPermissions;
            if (adminHerbicidePermissions != null)
                requestBody.AdminHerbicidePermissions = adminHerbicidePermissions;

            // Each flag is independent, so passing only yppAdmin: true leaves every other flag
            // unset on the request.
            if (isSwatMapGenerationEnabled != null)
                requestBody.IsSwatMapGenerationEnabled = isSwatMapGenerationEnabled.Value;
            if (isQualeVexEnabled != null)
                requestBody.IsQualeVexEnabled = isQualeVexEnabled.Value;
            if (isSwatMapBuilderEnabled != null)
                requestBody.IsSwatMapBuilderEnabled = isSwatMapBuilderEnabled.Value;
            if (isBeldavioEmployee != null)
                requestBody.IsBeldavioEmployee = isBeldavioEmployee.Value;
            if (qualeVexShowAllMaps != null)
                requestBody.QualeVexShowAllMaps = qualeVexShowAllMaps.Value;
            if (yppAdmin != null)
                requestBody.YPPAdmin = yppAdmin.Value;
            if (yppEditingEnabled != null)
                requestBody.YPPEditingEnabled = yppEditingEnabled.Value;
            if (elnoRexMachineLearningEditingEnabled != null)
                requestBody.ElnoRexMachineLearningEditingEnabled = elnoRexMachineLearningEditingEnabled.Value;
            if (rxExportEnabled != null)
                requestBody.RxExportEnabled = rxExportEnabled.Value;

            // Settings use IsNullOrEmpty, so "" is ignored here, and at most one setting is added
            // and one removed per call; changing several needs several calls.
            if (!string.IsNullOrEmpty(userSettingToAdd))
                requestBody.UserSettingsToAdd.Add(userSettingToAdd);

            // Passing the same string to both arguments places it in both lists.
            if (!string.IsNullOrEmpty(userSettingToRemove))
                requestBody.UserSettingsToRemove.Add(userSettingToRemove);

			// The body travels inside the Request property rather than as the DTO itself.
			var requestDTO = new UserManagementSaveUserDataRequestDTO() {
				Request = requestBody
			};

			var response = await serverConnection.SimpleServerRequest<
					UserManagementSaveUserDataRequestDTO, 
					UserManagementSaveUserDataResultDTO
				>(requestDTO).ConfigureAwait(false);

			// Transport failure yields null; a returned DTO's own Success and Errors still report
			// the server's verdict.
			return response.Success ? response.Result : null;
		}
	}
	public class UserManagementSaveUserDataRequestDTO 
	{
        public UserManagement_SaveUserData_Request_V1 Request { get; set; }
	}
    public class UserManagementSaveUserDataResultDTO 
    {
        public bool Errors { get; set; }
        public bool Success { get; set; }
    }
}
