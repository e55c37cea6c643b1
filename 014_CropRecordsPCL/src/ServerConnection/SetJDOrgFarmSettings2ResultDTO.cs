/*
 * Response payload: status flags, an error message and a Farm object created at construction, so a
 * new instance never has a null Farm.
 */
using CropRecordsPCL;
using CropRecordsPCL.Sync;

namespace CropRecordsPCL.ServerConnection
{
    public class SetJDOrgFarmSettings2ResultDTO
    {
        public bool Errors { get; set; }
        public string ErrorMessage { get; set; } = "";
        public bool Success { get; set; }
        public ServerSync_JohnDeere_GetConfiguration_Farm_Result_V1 Farm { get; set; }   = new ServerSync_JohnDeere_GetConfiguration_Farm_Result_V1();
    }
}
