/*
 * Lets a user create a farm from a name, location, time zone and country. UserCreateFarm copies
 * the four strings into a request DTO, awaits SimpleServerRequest and returns the result DTO on
 * transport success, null otherwise. A returned DTO still reports its own Success, Errors,
 * FarmAlreadyExists and AccessDenied flags, and carries the new FarmID.
 */
using System;
using System.Text.Json;
using System.Threading.Tasks;

using Newtonsoft.Json;

using NodaTime;

using CropRecordsPCL.Sync;


namespace CropRecordsPCL.ServerConnection 
{
	public static class UserCreateFarmRequest 
    {
		public static async Task<UserCreateFarmResultDTO> UserCreateFarm(
            this MELLAREXServerConnection serverConnection ,

            string farmName ,
            string location ,
            string timeZone ,
            string country
        ) {
			// Nothing is trimmed here, unlike the email in ConsultantCreateFarm; a null argument
			// replaces the "" default with null.
			var requestDTO = new UserCreateFarmRequestDTO() {
				FarmName = farmName ,
                Location = location ,
                TimeZone = timeZone ,
                Country = country
			};

			var response = await serverConnection.SimpleServerRequest<
					UserCreateFarmRequestDTO, 
					UserCreateFarmResultDTO
				>(requestDTO).ConfigureAwait(false);

			if (!response.Success)
				return null;

			return response.Result;
		}
	}
    public class UserCreateFarmRequestDTO
    {
        public string FarmName { get; set; } = "";
        public string Location { get; set; } = "";
        public string TimeZone { get; set; } = "";
        public string Country { get; set; } = "";
    }
    public class UserCreateFarmResultDTO 
    {
        public bool Errors { get; set; }
        public bool Success { get; set; }
        public string FarmName { get; set; } = "";
        public Guid FarmID { get; set; } = Guid.Empty;
        public string ErrorMessage { get; set; } = "";
        public bool FarmAlreadyExists { get; set; }
        public bool AccessDenied { get; set; }
    }
}
