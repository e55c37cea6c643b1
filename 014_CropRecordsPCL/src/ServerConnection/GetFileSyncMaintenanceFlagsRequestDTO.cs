/*
 * An empty request body, and a result holding an Errors flag and a list of flag strings.
 */
using System.Collections.Generic;

namespace CropRecordsPCL.ServerConnection
{
    public class GetFileSyncMaintenanceFlagsRequestDTO
    {
    }

    public class GetFileSyncMaintenanceFlagsResultDTO
    {
        public bool Errors { get; set; }

        public List<string> MaintenanceFlags = new List<string>();
    }
}
