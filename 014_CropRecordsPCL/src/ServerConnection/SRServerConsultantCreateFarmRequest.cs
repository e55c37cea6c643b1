/*
 * Sends a consultant's request to create a farm for a grower and hands back the server's answer.
 * ConsultantCreateFarm copies its arguments into a ConsultantCreateFarmRequestDTO, awaits
 * SimpleServerRequest on the connection, and returns the result DTO only when the transport
 * reports success, otherwise null. A non-null result still carries its own Success, Errors,
 * FarmAlreadyExists and AccessDenied flags, so callers check both the null and those flags.
 */
using System;
using System.Text.Json;
using System.Threading.Tasks;

using NodaTime;

using CropRecordsPCL.Sync;
using System.IO.Compression;
using Microsoft.Extensions.Logging;

namespace CropRecordsPCL.ServerConnection 
{
	public static class ConsultantCreateFarmRequest 
    {
		public static async Task<ConsultantCreateFarmResultDTO> ConsultantCreateFarm(
            this MELLAREXServerConnection serverConnection ,
            string farmName ,
            string location ,
            string timeZone , 
            string country ,
            string areaUnit ,
            string fileSyncDirectoryName ,
            string firstName ,
            string lastName ,
            string email ,
            Guid growerId ,
            string growerName
            ) {

			var requestDTO = new ConsultantCreateFarmRequestDTO() {
                FarmName = farmName ,
                Location = location , 
                TimeZone = timeZone ,
                Country = country ,
                AcresUnit = areaUnit ,
                FileSyncDirectoryName = fileSyncDirectoryName ,
                FirstName = firstName ,
                LastName = lastName ,
                Email = email.Trim() ,
                GrowerId = growerId,
                GrowerName = growerName
			};

			var response = await serverConnection.SimpleServerRequest<
					ConsultantCreateFarmRequestDTO, 
					ConsultantCreateFarmResultDTO
				>(requestDTO).ConfigureAwait(false);

			if (!response.Success)
				return null;

			return response.Result;
		}
	}
    /// <summary>
    /// Every string starts as "" and GrowerId as Guid.Empty, but the initializer in
    /// ConsultantCreateFarm assigns all of them, so a null argument replaces the "" default with
    /// null.
    /// </summary>
    public class ConsultantCreateFarmRequestDTO
    {
        public string FarmName { get; set; } = "";
        public string Location { get; set; } = "";
        public string TimeZone { get; set; } = "";
        public string Country { get; set; } = "";
        public string AcresUnit { get; set; } = "";
        public string FileSyncDirectoryName { get; set; } = "";
        public string FirstName { get; set; } = "";
        public string LastName { get; set; } = "";
        public string Email { get; set; } = "";
        public Guid GrowerId { get; set; } = Guid.Empty;
        public string GrowerName { get; set; } = "";
    }
    public class ConsultantCreateFarmResultDTO 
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
