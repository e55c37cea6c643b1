/*
 * Fetches CFV statistics with a request that carries no data. It returns the result DTO, or null
 * when the wrapper does not report success.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using CropRecordsPCL.Sync;

namespace CropRecordsPCL.ServerConnection
{
    public static class GetCFVStatistics2Request
    {
        public static async System.Threading.Tasks.Task<GetCFVStatistics2ResultDTO> GetCFVStatistics2( this MELLAREXServerConnection serverConnection )
        {
            var request = new GetCFVStatistics2RequestDTO();

            var result = await serverConnection.SimpleServerRequest<GetCFVStatistics2RequestDTO, GetCFVStatistics2ResultDTO>( request, System.Threading.CancellationToken.None ).ConfigureAwait( false );
            if( !result.Success )
                return null;

            return result.Result;
        }
    }

    public class GetCFVStatistics2RequestDTO
    {
    }

    public class GetCFVStatistics2ResultDTO
    {
        public bool Errors { get; set; } = false;
        public bool Success { get; set; } = false;
        public string ErrorMessage { get; set; } = "";

        /// <summary>
        /// Has no initializer, so it stays null if the response omits it. Tuple element names exist
        /// only at compile time; at runtime the elements are Item1, Item2 and Item3, and that is
        /// what a serializer sees.
        /// </summary>
        public List<(string OrgID, string Software, double Area)> Statistics { get; set; }
    }
}
