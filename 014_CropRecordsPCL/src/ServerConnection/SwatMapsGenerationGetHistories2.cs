/*
 * Asks the server for the SWAT map generation history rows created by one company, returning the
 * reply or null when the call fails.
 */
using CropRecordsPCL.Sync;

namespace CropRecordsPCL.ServerConnection
{
    public static class SwatMapsGenerationGetHistories2Request
    {
        public static async Task<SwatMapsGenerationGetHistories2ResultDTO> SwatMapsGenerationGetHistories2(this MELLAREXServerConnection serverConnection, Guid createdByCompanyID)
        {
            var request = new SwatMapsGenerationGetHistories2RequestDTO() { CreatedByCompanyID = createdByCompanyID };
            var result = await serverConnection.SimpleServerRequest<SwatMapsGenerationGetHistories2RequestDTO, SwatMapsGenerationGetHistories2ResultDTO>(request).ConfigureAwait(false);

            if (!result.Success)
            {
                return null;
            }

            return result.Result;
        }
    }

    public class SwatMapsGenerationGetHistories2RequestDTO
    {
        /// <summary>
        /// Defaults to Guid.Empty, but the method above always sets it from its argument.
        /// </summary>
        public Guid CreatedByCompanyID { get; set; } = Guid.Empty;
    }

    /// <summary>
    /// Callers must check the reply's Errors and Success flags. Histories starts as an empty list
    /// on a new instance.
    /// </summary>
    public class SwatMapsGenerationGetHistories2ResultDTO
    {
        public bool Errors { get; set; }

        public bool Success { get; set; }
        public List<ServerSync_GetSwatMapsGenerationHistories_Row_V1> Histories { get; set; } = new List<ServerSync_GetSwatMapsGenerationHistories_Row_V1>();
    }

}
