using CropRecordsPCL.ServerConnection;
using System;
using System.Threading.Tasks;
using CropRecordsPCL.Sync;
using CropRecordsPCL.Models;

namespace CropRecordsPCL.ServerConnection
{
    /// <summary>
    /// UpdateEula Request
    /// </summary>
    public class UpdateEulaRequestDTO
    {
        /// <summary>
        /// Eula has no initializer and stays null unless set.
        /// </summary>
        public UpdateEulaRequestDTO()
        {
            
        }

        public Eula Eula { get; set; }
    }

    
    /// <summary>
    /// Extension class for the ServerConnection object
    /// Which handles the outgoing request and incoming response
    /// </summary>
    public static class UpdateEulaRequest
    {
        /// <summary>
        /// UpdateEula
        /// </summary>
        /// <param name="serverConnection"></param>
        /// <param name="updatedEula"></param>
        /// <returns></returns>
        public async static Task<EulaOperationResultDTO> UpdateEula(
                this MELLAREXServerConnection serverConnection,
                Eula updatedEula)
        {

            // The whole agreement object is sent, so every field on it is submitted, not only the
            // changed ones.
            UpdateEulaRequestDTO data = new UpdateEulaRequestDTO()
            {
                Eula = updatedEula
            };

            var result = await serverConnection.SimpleServerRequest<UpdateEulaRequestDTO,
                                                                EulaOperationResultDTO>(data).ConfigureAwait(false);

            // Success is shown only by a non-null return, since the result type is empty.
            return !result.Success ? null : result.Result;
        }
    }
}
