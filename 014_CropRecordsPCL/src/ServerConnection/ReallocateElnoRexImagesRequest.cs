/*
 * Asks the server to reallocate ElnoRex images for a company, farm and field, returning the reply
 * or null when the call fails. The reply reports only a completion percentage.
 */
using CropRecordsPCL.Sync;

namespace CropRecordsPCL.ServerConnection
{
    public static class ReallocateElnoRexImagesRequest
    {
        public static async Task<ReallocateElnoRexImagesResultDTO> ReallocateElnoRexImages(this MELLAREXServerConnection serverConnection, Guid companyID, Guid farmID, Guid fieldID)
        {
            var request = new ReallocateElnoRexImagesRequestDTO() { CompanyID = companyID, FarmID = farmID, FieldID = fieldID };
            var result = await serverConnection.SimpleServerRequest<ReallocateElnoRexImagesRequestDTO, ReallocateElnoRexImagesResultDTO>(request).ConfigureAwait(false);

            if (!result.Success)
            {
                return null;
            }

            return result.Result;
        }
    }

    public class ReallocateElnoRexImagesRequestDTO
    {
        public Guid CompanyID { get; set; } = Guid.Empty;
        public Guid FarmID { get; set; } = Guid.Empty;
        public Guid FieldID { get; set; } = Guid.Empty;
        /// <summary>
        /// Has no initializer and the method above does not set it, so its requests carry a null
        /// Year.
        /// </summary>
        public string Year { get; set; }
    }

    public class ReallocateElnoRexImagesResultDTO
    {
        public int PercentComplete { get; set; }

    }

}
