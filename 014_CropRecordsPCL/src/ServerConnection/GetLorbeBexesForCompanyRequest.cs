namespace CropRecordsPCL.ServerConnection
{
    public static class GetLorbeBexesForCompanyRequest
    {
        /// <summary>
        /// Gets the lorbebex names for the caller's company. Returns null if the request fails.
        /// </summary>
        public static async Task<GetLorbeBexesForCompanyResultDTO?> GetLorbeBexesForCompany(this MELLAREXServerConnection serverConnection)
        {
            var dto = new GetLorbeBexesForCompanyRequestDTO();
            var result = await serverConnection.SimpleServerRequest<GetLorbeBexesForCompanyRequestDTO, GetLorbeBexesForCompanyResultDTO>(dto).ConfigureAwait(false);
            if (!result.Success)
                return null;
            return result.Result!;
        }
    }
}
