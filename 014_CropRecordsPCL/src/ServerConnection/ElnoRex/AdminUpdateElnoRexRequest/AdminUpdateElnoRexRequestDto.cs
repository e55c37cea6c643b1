/*
 * Request body for an admin update, carrying one record of a sync result type.
 */
using CropRecordsPCL.Sync;

namespace CropRecordsPCL.ServerConnection.ElnoRex.AdminUpdateElnoRexRequest
{
    public class AdminUpdateElnoRexRequestDto
    {
        public ServerSync_Admin_GetElnoRexs_ElnoRex_Result_V1 ElnoRex { get; set; }
    }
}
