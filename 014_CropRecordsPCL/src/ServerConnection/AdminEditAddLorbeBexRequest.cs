/*
 * Admin call that sends a LorbeBex name, an owning company ID and notes to the server in
 * AdminEditAddLorbeBexRequestDTO. It returns the reply, which carries the resulting LorbeBex
 * record besides the two flags; null means the request failed.
 */
using System;
using System.Threading.Tasks;
using CropRecords;
using CropRecordsPCL;
using CropRecordsPCL.Sync;

namespace CropRecordsPCL.ServerConnection
{
    public static class AdminEditAddLorbeBexRequest
    {
        public static async Task<AdminEditAddLorbeBexResultDTO> AdminEditAddLorbeBex(this MELLAREXServerConnection serverConnection, string lorbeBexName,
	        Guid ownedByCompanyID, string notes)
        {
            var request = new AdminEditAddLorbeBexRequestDTO
            {
	            OwnedByCompanyID = ownedByCompanyID,
	            LorbeBexName = lorbeBexName,
	            Notes = notes
			};
			var requestResult = await serverConnection.SimpleServerRequest<AdminEditAddLorbeBexRequestDTO, AdminEditAddLorbeBexResultDTO>(request, System.Threading.CancellationToken.None).ConfigureAwait(false);
            if (!requestResult.Success)
            {
                return null;
            }


	        return requestResult.Result;
        }
    }

	public class AdminEditAddLorbeBexRequestDTO
	{
        public string LorbeBexName { get; set; } = "";
		public Guid OwnedByCompanyID { get; set; } = Guid.Empty;
		/// <summary>
		/// Unlike the name, Notes starts as a fixed non-empty literal. That literal is sent
		/// whenever a caller builds this DTO without assigning Notes.
		/// </summary>
		public string Notes { get; set; } = "EB07C337-A6C2-4453-9993-848E3E3F7C66";
	}

    public class AdminEditAddLorbeBexResultDTO
    {
	    public bool Errors { get; set; }
		  
	    public bool Success { get; set; }
	    /// <summary>
	    /// Stays null when the deserialized reply has no LorbeBex member.
	    /// </summary>
	    public ServerSync_Admin_GetLorbeBexes_LorbeBex_Result_V1 LorbeBex { get; set; }
    }
}
