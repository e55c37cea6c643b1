using CropRecordsPCL.ServerConnection;
using System;
using System.Threading.Tasks;
using CropRecordsPCL.Sync;
using CropRecordsPCL.Models;

namespace CropRecordsPCL.ServerConnection
{
    /// <summary>
    /// Request to create a new licence agreement; the string properties have no initializers and
    /// stay null unless set.
    /// </summary>
    public class AddNewEulaRequestDTO
    {
        public AddNewEulaRequestDTO()
        {
            
        }

        public string EulaVersion { get; set; }
        public string EulaText { get; set; }
        public bool IsActive { get; set; }
        public string Description { get; set; }
    }

    /// <summary>
    /// Result of a eula add or update request
    /// </summary>
    public class EulaOperationResultDTO
    {
        /// <summary>
        /// Has no members, so success can only be inferred from the helper returning non-null.
        /// </summary>
        public EulaOperationResultDTO()
        {
        }
    }

    /// <summary>
    /// Extension class for the ServerConnection object
    /// Which handles the outgoing request and incoming response
    /// </summary>
    public static class AddNewEulaRequest
    {
        

        /// <summary>
        /// AddNewEula
        /// </summary>
        /// <param name="serverConnection"></param>
        /// <param name="eulaVersion"></param>
        /// <param name="eulaText"></param>
        /// <param name="isActive"></param>
        /// <param name="description"></param>
        /// <returns></returns>
        public async static Task<EulaOperationResultDTO> AddNewEula(
                this MELLAREXServerConnection serverConnection,
                string eulaVersion,
                string eulaText,
                bool isActive,
                string description
                )
        {

            // All four values are sent as given; null text or version is not rejected here.
            AddNewEulaRequestDTO data = new AddNewEulaRequestDTO()
            {
                EulaVersion = eulaVersion,
                EulaText = eulaText,
                IsActive = isActive,
                Description = description
            };

            var result = await serverConnection.SimpleServerRequest<AddNewEulaRequestDTO,
                                                                EulaOperationResultDTO>(data).ConfigureAwait(false);

            // A non-null empty result is the only success signal.
            return !result.Success ? null : result.Result;
        }
    }
}
