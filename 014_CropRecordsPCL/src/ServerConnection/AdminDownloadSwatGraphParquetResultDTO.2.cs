/*
 * Carries one temporary download URL, which is an empty string until set.
 */
using CropRecordsPCL.ServerConnection;

namespace CropRecordsPCL.ServerConnection
{
    public class AdminDownloadSwatGraphParquetResultDTO
    {
        public string TemporaryDownloadUrl { get; set; } = "";
    }
}
