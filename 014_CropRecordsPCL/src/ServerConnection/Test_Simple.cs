using CropRecordsPCL.ServerConnection;
using System;
using System.Threading.Tasks;

namespace CropRecordsPCL.ServerConnection
{
    /// <summary>
    /// Example 1 - We send a full name to the server and a farm name comes back inside a DTO.  This is how a simple request is handled.
    /// >>> 1. Sends a SimpleExample1RequestDTO and gets back a SimpleExample1ResultDTO
    /// </summary>
    public static class TestSimple
    {
        /// <summary>
        /// Returns null when the request fails, otherwise the payload as received.
        /// </summary>
        public static async Task<SimpleExample1ResultDTO?> GetSimpleExample1(this MELLAREXServerConnection serverConnection, string fullName)
        {
            var result = await serverConnection.SimpleServerRequest<SimpleExample1RequestDTO, SimpleExample1ResultDTO>(
                new SimpleExample1RequestDTO { FullName = fullName }).ConfigureAwait(false);

            // Explicit early return; this is equivalent to the ternary used by the other helpers.
            if (result.Success == false) return null;
            return result.Result;
        }
    }


    public class SimpleExample1RequestDTO
    {
        /// <summary>
        /// Empty default keeps the request serializable when no name is given.
        /// </summary>
        public string FullName { get; set; } = "";
    }

    public class SimpleExample1ResultDTO
    {
        public string FarmName { get; set; }  = "";
    }
}
