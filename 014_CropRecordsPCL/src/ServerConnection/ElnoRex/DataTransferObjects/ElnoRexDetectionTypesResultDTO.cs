/*
 * Result whose payload is a sequence of detection types, carried by the shared base result.
 */
using System.Collections.Generic;
using CropRecordsPCL.Models.ElnoRex;

namespace CropRecordsPCL.ServerConnection.ElnoRex.DataTransferObjects
{
    public class ElnoRexDetectionTypesResultDTO : BaseResultDTO<IEnumerable<ElnoRexDetectionType>>
    {
        
    }
}
