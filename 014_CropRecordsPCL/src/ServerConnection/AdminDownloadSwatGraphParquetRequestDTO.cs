/*
 * Request body that carries the node key, defaulting to the empty string.
 */
namespace CropRecordsPCL.ServerConnection
{
    public class AdminDownloadSwatGraphParquetRequestDTO
    {
        public string NodeKey { get; set; } = "";
    }
}
