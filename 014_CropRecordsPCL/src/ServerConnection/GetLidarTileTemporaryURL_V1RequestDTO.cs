/*
 * Request payload holding the lidar index ID, which is Guid.Empty until set.
 */
using System;

namespace CropRecordsPCL.ServerConnection
{
    public class GetLidarTileTemporaryURL_V1RequestDTO
    {
        public Guid LidarIndexID { get; set; } = System.Guid.Empty;
    }
}
