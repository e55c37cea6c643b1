using System;
using System.Threading.Tasks;

namespace CropRecordsPCL.ServerConnection
{
    /// <summary>
    /// Example 2 - Simple Example 2 demonstrates a simple request that returns a string - in a class.  
    ///  CropRecords Survey App Example:  Sends us the farmid and we send them back the farm name.  
    ///  even silmpler than example 1.
    /// </summary>
    public static class SimpleExample2
    {
        /// <summary>
        /// Same pattern as example 1, keyed by farm ID instead of a name.
        /// </summary>
        public static async Task<SimpleExample2ResultDTO?> GetSimpleExample2(this MELLAREXServerConnection serverConnection, Guid farmID)
        {
            var result = await serverConnection.SimpleServerRequest<SimpleExample2RequestDTO, SimpleExample2ResultDTO>(
              new SimpleExample2RequestDTO { FarmID = farmID }).ConfigureAwait(false);

            // Failed requests give null; a successful one passes through Result, which may itself
            // be null.
            if (result.Success == false) return null;
            return result.Result;
        }
    }


    public class SimpleExample2RequestDTO
    {
        public Guid FarmID { get; set; }
    }

    public class SimpleExample2ResultDTO
    {
        /// <summary>
        /// An empty string default, so a missing name reads as empty rather than null.
        /// </summary>
        public string FarmName { get; set; } = "";
    }
}
