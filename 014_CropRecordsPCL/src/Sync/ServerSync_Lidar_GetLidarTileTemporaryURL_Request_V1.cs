/*
 * Request naming one lidar index entry by ID, Guid.Empty when unset.
 */
using System;

namespace CropRecordsPCL.Sync
{
    public class ServerSync_Lidar_GetLidarTileTemporaryURL_Request_V1
    {
        public Guid LidarIndexID { get; set; } = Guid.Empty;
    }
}
