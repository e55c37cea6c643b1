/*
 * An empty request paired with a result that wraps a sequence of CropDto for fetching every crop.
 */
using CropRecordsPCL.Models;
using System.Collections.Generic;

namespace CropRecordsPCL.ServerConnection.Admin.AdminCrops;

public class AdminGetAllCropsRequestDTO
{
}

public class AdminGetAllCropsResultDTO: BaseResultDTO<IEnumerable<CropDto>>
{
}
