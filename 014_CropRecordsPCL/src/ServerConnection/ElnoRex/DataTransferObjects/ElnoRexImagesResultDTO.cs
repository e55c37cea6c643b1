/*
 * Result whose payload is a sequence of image models, carried by the shared base result type.
 */
using System.Collections.Generic;
using CropRecordsPCL.Models.ElnoRex;

namespace CropRecordsPCL.ServerConnection.ElnoRex.DataTransferObjects
{
    public class ElnoRexImagesResultDTO : BaseResultDTO<IEnumerable<ElnoRexImageModel>>
    {
        
    }
}
