using CropRecordsPCL.Sync;

namespace CropRecordsPCL.ServerConnection.Logout
{
    /// <summary>
    /// Represents a request to logout everywhere from the server, to be sent by SendRequestToServer
    /// </summary>
    public class LogoutEverywhereRequest
    {
        /// <summary>
        /// An empty user id is sent as is when the caller leaves it unset.
        /// </summary>
        public string UserId { get; set; } = string.Empty;
    }
}
