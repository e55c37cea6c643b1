/*
 * Result DTO that adds an int NumUnprocessedMaps count alongside BaseResultDTO<int>.
 */
namespace CropRecordsPCL.ServerConnection.ElnoRex
{
    public class GetUnprocessedMapCountResultDTO : BaseResultDTO<int>
    {
        public int NumUnprocessedMaps { get; set; }
    }
}
