namespace CropRecordsPCL.ServerConnection
{
    public static class AdminRemoveLorbeBexViewerRequest
    {
        /// <summary>
        /// Detaches the company with companyID from viewing the named lorbebex. Returns null if the
        /// request fails.
        /// </summary>
        public static async Task<AdminRemoveLorbeBexViewerResultDTO?> AdminRemoveLorbeBexViewer(this MELLAREXServerConnection serverConnection, string LorbebexName, Guid companyID)
        {
            var dto = new AdminRemoveLorbeBexViewerRequestDTO { LorbebexName = LorbebexName, CompanyID = companyID };
            var result = await serverConnection.SimpleServerRequest<AdminRemoveLorbeBexViewerRequestDTO, AdminRemoveLorbeBexViewerResultDTO>(dto).ConfigureAwait(false);
            if (!result.Success)
                return null;
            return result.Result!;
        }
    }
}
