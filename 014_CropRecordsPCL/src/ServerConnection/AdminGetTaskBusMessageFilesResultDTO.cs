/*
 * Defines the single-task request, and a result holding a success flag, an error message and the
 * input and output file entries as strings, with both lists defaulting to empty.
 */
using System.Collections.Generic;

namespace CropRecordsPCL.ServerConnection
{
    public class AdminGetTaskBusMessageFilesRequestDTO
    {
        public Guid TaskId { get; set; }
    }

    public class AdminGetTaskBusMessageFilesResultDTO
    {
        public bool Success { get; set; }
        public string ErrorMessage { get; set; } = "";
        public List<string> InputFiles { get; set; } = new List<string>();
        public List<string> OutputFiles { get; set; } = new List<string>();
    }
}
