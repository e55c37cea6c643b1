/*
 * Admin variant of adding a LorbeBex viewer. The extension method builds
 * AdminAddLorbeBexViewerRequestDTO from the name and company ID, posts it with
 * SimpleServerRequest, and returns the decoded result, or null when the request did not succeed.
 */
using System;
using System.Threading.Tasks;
using CropRecords;
using CropRecordsPCL;
using CropRecordsPCL.Sync;

namespace CropRecordsPCL.ServerConnection
{
    public static class AdminAddLorbeBexViewerRequest
    {
        public static async Task<AdminAddLorbeBexViewerResultDTO> AdminAddLorbeBexViewer(this MELLAREXServerConnection serverConnection, string lorbeBexName, Guid companyID)
        {
            var request = new AdminAddLorbeBexViewerRequestDTO
            {
	            LorbebexName = lorbeBexName,
	            CompanyID = companyID
			};
			var requestResult = await serverConnection.SimpleServerRequest<AdminAddLorbeBexViewerRequestDTO, AdminAddLorbeBexViewerResultDTO>(request, System.Threading.CancellationToken.None).ConfigureAwait(false);
            if (!requestResult.Success)
            {
                return null;
            }


	        return requestResult.Result;
        }
    }

	/// <summary>
	/// SimpleServerRequest sends typeof(RequestType).Name as the requesttype query value, so
	/// renaming this class changes what the server is asked to do.
	/// </summary>
	public class AdminAddLorbeBexViewerRequestDTO
	{
        public string LorbebexName { get; set; } = "";
		
        public Guid CompanyID { get; set; } = Guid.Empty;
        
	}

    public class AdminAddLorbeBexViewerResultDTO
    {
	    public bool Errors { get; set; }
		  
	    public bool Success { get; set; }
    }
}
