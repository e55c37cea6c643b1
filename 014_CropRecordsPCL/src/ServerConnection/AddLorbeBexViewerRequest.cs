/*
 * Client call that asks the server to add a LorbeBex viewer for a company. The extension method
 * packs the name and company ID into AddLorbeBexViewerRequestDTO, sends it through
 * SimpleServerRequest, and hands back the server's AddLorbeBexViewerResultDTO.
 */
using System;
using System.Threading.Tasks;
using CropRecords;
using CropRecordsPCL;
using CropRecordsPCL.Sync;

namespace CropRecordsPCL.ServerConnection
{
    public static class AddLorbeBexViewerRequest
    {
        public static async Task<AddLorbeBexViewerResultDTO> AddLorbeBexViewer(this MELLAREXServerConnection serverConnection,
	        string lorbeBexName, Guid companyID)
        {
            var request = new AddLorbeBexViewerRequestDTO
            {
	            LorbebexName = lorbeBexName,
	            CompanyID = companyID
			};
			var requestResult = await serverConnection.SimpleServerRequest<AddLorbeBexViewerRequestDTO, AddLorbeBexViewerResultDTO>(request, System.Threading.CancellationToken.None).ConfigureAwait(false);
            // Any failure becomes null here, whether it is a transport error, a token rejection or
            // a caught exception. The error message is dropped, so callers can only null-check.
            if (!requestResult.Success)
            {
                return null;
            }


	        return requestResult.Result;
        }
    }

	public class AddLorbeBexViewerRequestDTO
	{
        public string LorbebexName { get; set; } = "";
		
        public Guid CompanyID { get; set; } = Guid.Empty;
        
	}

    public class AddLorbeBexViewerResultDTO
    {
	    public bool Errors { get; set; }
		  
	    public bool Success { get; set; }
    }
}
