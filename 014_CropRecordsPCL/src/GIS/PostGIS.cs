/*
 * Passes three PostGIS geometry operations on WKT strings to the server connection and unwraps the
 * answers. Each method awaits its matching connection call with ConfigureAwait(false). When the
 * answer's Errors is false, it returns the answer's field. Otherwise it throws the exception that
 * Failed builds.
 */
using System;
using System.Threading.Tasks;
using CropRecordsPCL.ServerConnection;

namespace CropRecordsPCL.GIS
{
    /// <summary>
    /// The server's PostGIS geometry operations on WKT, through the program's server connection.
    /// </summary>
    public class PostGIS
    {
        /// <summary>
        /// Held for the object's lifetime; every geometry call goes through it.
        /// </summary>
        private readonly MELLAREXServerConnection _serverConnection;

        public PostGIS(MELLAREXServerConnection serverConnection)
        {
            _serverConnection = serverConnection;
        }

        public async Task<bool> ST_Contains(string wkt_A, string wkt_B)
        {
            var result = await _serverConnection.PostGIS_ST_Contains(wkt_A, wkt_B).ConfigureAwait(false);
            // A null answer makes the comparison false, so a missing reply throws instead of
            // reading AContainsB from null.
            return result?.Errors == false ? result.AContainsB : throw Failed("ST_Contains", result?.ErrorMessage);
        }

        public async Task<string> ST_Difference(string wkt_A, string wkt_B)
        {
            var result = await _serverConnection.PostGIS_ST_Difference(wkt_A, wkt_B).ConfigureAwait(false);
            return result?.Errors == false ? result.Wkt : throw Failed("ST_Difference", result?.ErrorMessage);
        }

        public async Task<string> ST_Union(string wkt_A, string wkt_B)
        {
            var result = await _serverConnection.PostGIS_ST_Union(wkt_A, wkt_B).ConfigureAwait(false);
            return result?.Errors == false ? result.Wkt : throw Failed("ST_Union", result?.ErrorMessage);
        }

        private static Exception Failed(string operation, string message)
        {
            // A null message, as when no answer came back at all, reads "no answer".
            return new Exception($"PostGIS {operation} failed on the server: {message ?? "no answer"}");
        }
    }
}
