/*
 * Update-check reply: flags for available or required updates and for errors, plus message and
 * setup file name text.
 */
using Newtonsoft.Json;

namespace CropRecordsPCL.Sync
{
    public class CheckForUpdatesResult
    {
        public bool UpdatesAvailable;
        
        public bool Errors;
        
        public bool UpdateRequired;
        
        public string ErrorMessage  = "";

        public string StatusMessage = "";

        public string FileName = "";
    }
}
