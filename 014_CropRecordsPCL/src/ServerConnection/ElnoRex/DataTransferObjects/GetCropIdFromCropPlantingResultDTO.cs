/*
 * Result whose Data holds the single crop id Guid that GetCropIdFromCropPlanting returns.
 */
using System;

namespace CropRecordsPCL.ServerConnection.ElnoRex.DataTransferObjects;

public class GetCropIdFromCropPlantingResultDTO : BaseResultDTO<Guid>
{
}
