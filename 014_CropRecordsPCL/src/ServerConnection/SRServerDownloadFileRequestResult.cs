/*
 * Carries a download outcome: a success flag and an error message that starts as "".
 */
using System.Security.Cryptography;
using CropRecordsPCL.Sync;

namespace CropRecordsPCL.ServerConnection {
    public class SRServerDownloadFileRequestResult {
        public bool Success { get; set; }
        public string ErrorMessage { get; set; } = "";
    }
}
