/*
 * Asks the server which fields have maps to build. It returns a list of those fields with their
 * farm and a count of map requests, or null when the call fails.
 */
namespace CropRecordsPCL.ServerConnection
{
    public class QualeVexAdminGetFieldsWithMapsToBuildRequestDTO
    {
        /// <summary>
        /// Defaults to DateTime.MaxValue.Ticks, the largest tick count DateTime allows. The method
        /// below never changes it, so every request it sends carries that cutoff.
        /// </summary>
        public long MaxDateTicks { get; set; } = DateTime.MaxValue.Ticks;
    }

    public class QualeVexAdminGetFieldsWithMapsToBuildResultDTO
    {
        /// <summary>
        /// Starts as an empty list, so a new instance holds a list rather than null.
        /// </summary>
        public List<QualeVexAdminGetFieldsWithMapsToBuildResult_FieldDTO> Fields { get; set; } = new List<QualeVexAdminGetFieldsWithMapsToBuildResult_FieldDTO>();
    }

    public class QualeVexAdminGetFieldsWithMapsToBuildResult_FieldDTO
    {
        public Guid FieldID { get; set; } = Guid.Empty;
        public string FieldName { get; set; } = "";
        public Guid FarmID { get; set; } = Guid.Empty;
        public string FarmName { get; set; } = "";
        public long NumberOfMapRequests { get; set; }
    }

    public static class QualeVexAdminGetFieldsWithMapsToBuild
    {
        public static async Task<QualeVexAdminGetFieldsWithMapsToBuildResultDTO> GetQualeVexAdminFieldsWithMapsToBuild(this MELLAREXServerConnection serverConnection)
        {
            var request = new QualeVexAdminGetFieldsWithMapsToBuildRequestDTO() { };
            var result = await serverConnection.SimpleServerRequest<QualeVexAdminGetFieldsWithMapsToBuildRequestDTO, QualeVexAdminGetFieldsWithMapsToBuildResultDTO>(request).ConfigureAwait(false);

            if (!result.Success)
            {
                return null;
            }

            return result.Result;
        }
    }
}
