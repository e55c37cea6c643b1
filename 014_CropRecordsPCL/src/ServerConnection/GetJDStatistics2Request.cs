/*
 * Sends a request DTO with no members through SimpleServerRequest and returns the statistics
 * result, or null when the call wrapper's Success is false. The result holds a list of tuples,
 * each giving a name, a unit and a total area.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace CropRecordsPCL.ServerConnection
{
    public static class GetJDStatistics2Request
    {
        public static async Task<GetJDStatistics2ResultDTO?> GetJDStatistics2(
            this MELLAREXServerConnection serverConnection
            )
        {
            var request = new GetJDStatistics2RequestDTO()
            {
            };

            var result = await serverConnection.SimpleServerRequest<GetJDStatistics2RequestDTO,GetJDStatistics2ResultDTO>(request).ConfigureAwait(false);

            if( ! result.Success )
                return null;

            return result.Result;
        }
    }

    public class GetJDStatistics2RequestDTO
    {

    }

    public class GetJDStatistics2ResultDTO
    {
        public string ErrorMessage { get; set; } = "";
        public bool Errors { get; set; }
        
        /// <summary>
        /// Has no initializer and is nullable, so a non-null result can still carry a null
        /// Statistics list that callers must handle.
        /// </summary>
        public List<(string name, string unit, double TotalArea)>? Statistics { get; set; }
        public bool Success { get; set; }
    }

}
