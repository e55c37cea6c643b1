/*
 * Asks the server for the QualeVex admin field list with an empty request, and returns the reply
 * or null when the call fails.
 */
namespace CropRecordsPCL.ServerConnection
{
    /// <summary>
    /// Has no fields, so every request sent is identical.
    /// </summary>
    public class QualeVexAdminGetFieldsRequestDTO
    {
    }

    public static class QualeVexAdminGetFields
    {
        public static async Task<QualeVexAdminGetFieldsResultDTO> GetQualeVexAdminFields(this MELLAREXServerConnection serverConnection)
        {
            var request = new QualeVexAdminGetFieldsRequestDTO() { };
            var result = await serverConnection.SimpleServerRequest<QualeVexAdminGetFieldsRequestDTO, QualeVexAdminGetFieldsResultDTO>(request).ConfigureAwait(false);

            if (!result.Success)
            {
                return null;
            }

            return result.Result;
        }
    }
}
