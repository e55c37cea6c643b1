/*
 * Sends the LorbeBex name and company id to remove a viewer, and returns the result DTO, or null
 * if SimpleServerRequest reports failure.
 */
namespace CropRecordsPCL.ServerConnection
{
    public static class RemoveLorbeBexViewerRequest
    {
        /// <summary>
        /// Non-admin counterpart of AdminRemoveLorbeBexViewer. It sends the same company and
        /// box-name fields.
        /// </summary>
        public static async Task<RemoveLorbeBexViewerResultDTO?> RemoveLorbeBexViewer(this MELLAREXServerConnection serverConnection, string LorbebexName, Guid companyID)
        {
            var dto = new RemoveLorbeBexViewerRequestDTO { LorbebexName = LorbebexName, CompanyID = companyID };
            var result = await serverConnection.SimpleServerRequest<RemoveLorbeBexViewerRequestDTO, RemoveLorbeBexViewerResultDTO>(dto).ConfigureAwait(false);
            // A null return means only that the request failed. A completed request can still
            // carry Errors set or Success false in the DTO.
            if (!result.Success)
                return null;
            return result.Result!;
        }
    }
}
