using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using CropRecordsPCL.ServerConnection;
using CropRecordsPCL.Sync;
using CropRecordsPCL.Models;

namespace CropRecordsPCL.ServerConnection
{
    /// <summary>
    /// Request class to get all Eulas in the system
    /// </summary>
    public class GetAllEulasRequestDTO
    {
        /// <summary>
        /// An empty request; the request type alone selects the operation.
        /// </summary>
        public GetAllEulasRequestDTO()
        {
        }
    }

    /// <summary>
    /// Result class for GetAllEulas
    /// </summary>
    public class GetAllEulasResultDTO
    {
        /// <summary>
        /// Null when the server sends no list, so check it even when the result is not null.
        /// </summary>
        public IEnumerable<Eula>? EulaList { get; set; } = null;
    }

    /// <summary>
    /// Extension class for the ServerConnection object
    /// Which handles the outgoing request and incoming response
    /// </summary>
    public static class GetAllEulasRequest
    {
        /// <summary>
        /// Just a simple request to get all eulas, past or present, from the server
        /// </summary>
        /// <param name="serverConnection"></param>
        /// <returns></returns>
        public async static Task<GetAllEulasResultDTO> GetAllEulas(this MELLAREXServerConnection serverConnection)
        {
            // Nothing needs to be set, since the request carries no fields.
            GetAllEulasRequestDTO data = new GetAllEulasRequestDTO
            {
            };

            var response = await serverConnection.SimpleServerRequest<GetAllEulasRequestDTO, GetAllEulasResultDTO>(data).ConfigureAwait(false);

            // Null means the request failed.
            return !response.Success ? null : response.Result;
        }
    }
}
