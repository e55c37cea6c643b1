/*
 * Response payload for the login call: status flags and text, the user name and ID, and a tick
 * string.
 */
namespace CropRecordsPCL.ServerConnection
{
    public class Login2ResultDTO
    {
        public bool Success { get; set; }
        public bool Errors { get; set; }
        public string ErrorMessage { get; set; } = "";
        public string Status { get; set; } = "";
        public string UserName { get; set; } = "";
        public Guid UserID { get; set; } = Guid.Empty;

        /// <summary>
        /// Holds the current UTC tick count as a string from when the object is constructed, and
        /// any later assignment replaces it.
        /// </summary>
        public string Ticks { get; set; } = DateTime.UtcNow.Ticks.ToString();
    }  
}
