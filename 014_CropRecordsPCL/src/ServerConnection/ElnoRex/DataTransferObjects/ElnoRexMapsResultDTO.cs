/*
 * Result whose payload is a single boolean from the shared base result.
 */
namespace CropRecordsPCL.ServerConnection.ElnoRex.DataTransferObjects
{
    public class ElnoRexMapsResultDTO : BaseResultDTO<bool>
    {
        
    }
}
