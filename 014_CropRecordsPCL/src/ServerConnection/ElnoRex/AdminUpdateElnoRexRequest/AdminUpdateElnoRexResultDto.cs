/*
 * Result for the admin update; its base payload is typed as a plain object.
 */
namespace CropRecordsPCL.ServerConnection.ElnoRex.AdminUpdateElnoRexRequest
{
    public class AdminUpdateElnoRexResultDto : BaseResultDTO<object>
    { }
}
