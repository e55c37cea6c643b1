/*
 * Admin result whose only value is a success flag, false by default.
 */
using Newtonsoft.Json;

namespace CropRecordsPCL.Sync
{
    public class ServerSync_Admin_AddLorbeBexViewer_Result_V1
    {
        public bool Success { get; set; }
    }
}
