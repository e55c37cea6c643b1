/*
 * Response payload for the map upload: status flags, an error message and per-field results in a
 * list that starts empty rather than null.
 */
using System.Collections.Generic;
using CropRecordsPCL;
using CropRecordsPCL.Sync;

namespace CropRecordsPCL.ServerConnection
{
    public class JDUploadStandardMaps2ResultDTO
    {
        public bool Errors { get; set; }
        public string ErrorMessage { get; set; } = "";
        public bool Success { get; set; }
        public List<ServerSync_JohnDeere_UploadStandardMaps_Field_Result_V1> Fields { get; set; } = new List<ServerSync_JohnDeere_UploadStandardMaps_Field_Result_V1>();
    }
}
