/*
 * Result whose payload pairs each farm id with a farm name.
 */
using System;
using System.Collections.Generic;

namespace CropRecordsPCL.ServerConnection.ElnoRex.DataTransferObjects
{
    public class GetFarmsByElnoRexNameResultDTO : BaseResultDTO<IEnumerable<(Guid farmId, string farmName)>>
    {
        
    }
}
