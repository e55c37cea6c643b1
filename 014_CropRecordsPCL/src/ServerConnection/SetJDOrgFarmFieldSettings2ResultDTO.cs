/*
 * Response payload: status flags, an error message, and the FieldID and FieldName returned for the
 * linked field.
 */
using System;

namespace CropRecordsPCL.ServerConnection
{
    public class SetJDOrgFarmFieldSettings2ResultDTO
    {
        public bool Errors { get; set; }
        public Guid FieldID { get; set; } = System.Guid.Empty;
        public string FieldName { get; set; } = "";
        public string ErrorMessage { get; set; } = "";
        public bool Success { get; set; }
    }
}
