/*
 * Result whose Data is a sequence of (FarmId, FarmName) pairs for a single ElnoRex name.
 */
using System;
using System.Collections.Generic;

namespace CropRecordsPCL.ServerConnection.ElnoRex.DataTransferObjects;

public class GetFarmsBySingleElnoRexNameResultDTO : BaseResultDTO<IEnumerable<(Guid FarmId, string FarmName)>>
{
}
