/*
 * Request and result shapes for the admin farm listing; the request has no fields and the result's
 * Farms list starts empty.
 */
using System.Collections.Generic;
using CropRecordsPCL.Sync.GetFarmsForUser;

namespace CropRecordsPCL.ServerConnection
{
    public class AdminGetFarmsForUserRequestDTO
    {
    }

    public class AdminGetFarmsForUserResultDTO
    {
        public List<Farm_V2> Farms { get; set; } = new List<Farm_V2>();
    }
}
