/*
 * Extends the shared download request base with the LorbeBex name, tick range, column list and
 * destination.
 */
namespace CropRecordsPCL.ServerConnection
{
    public class DownloadLorbeBexCSVRequestDTO : SRServerDownloadFileRequestBaseDTO
    {
        public string LorbeBexName { get; set; } = "";
        /// <summary>
        /// Each tick value defaults to the UTC time when the object is built, so an unset range is
        /// near zero in length.
        /// </summary>
        public long StartTicks { get; set; } = DateTime.UtcNow.Ticks;
        public long EndTicks { get; set; } = DateTime.UtcNow.Ticks;
        public string CsvColumns { get; set; } = "";
        public string DestinationFilePath { get; set; } = "";
        public string DestinationFileName { get; set; } = "";
    }
}
