/*
 * Request carrying one crop planting id; the repository sends it with a SelectOne action.
 */
using System;

namespace CropRecordsPCL.ServerConnection.ElnoRex.DataTransferObjects;

public class GetCropIdFromCropPlantingRequestDTO : BaseRequestDTO
{
    public Guid CropPlantingId;
}
