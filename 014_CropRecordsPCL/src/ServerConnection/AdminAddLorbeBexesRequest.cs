/*
 * Admin call asking the server to add a given number of LorbeBexes. The count travels in
 * AdminAddLorbeBexesRequestDTO through SimpleServerRequest, and a failed request yields null
 * instead of a result.
 */
using System;
using System.Threading.Tasks;
using CropRecords;
using CropRecordsPCL;
using CropRecordsPCL.Sync;

namespace CropRecordsPCL.ServerConnection
{
    public static class AdminAddLorbeBexesRequest
    {
        public static async Task<AdminAddLorbeBexesResultDTO> AdminAddLorbeBexes(this MELLAREXServerConnection serverConnection,
	        int quantityToAdd)
        {
            var request = new AdminAddLorbeBexesRequestDTO
            {
	            QuantityToAdd = quantityToAdd,
			};
			var requestResult = await serverConnection.SimpleServerRequest<AdminAddLorbeBexesRequestDTO, AdminAddLorbeBexesResultDTO>(request, System.Threading.CancellationToken.None).ConfigureAwait(false);
            if (!requestResult.Success)
            {
                return null;
            }

	        return requestResult.Result;
        }
    }

	public class AdminAddLorbeBexesRequestDTO
	{
        /// <summary>
        /// Defaults to -1, so a DTO built without setting QuantityToAdd sends -1. The extension
        /// method always overwrites it with its argument.
        /// </summary>
        public int QuantityToAdd { get; set; } = -1;
	}

    public class AdminAddLorbeBexesResultDTO
    {
	    public bool Errors { get; set; }
		  
	    public bool Success { get; set; }
    }
}
