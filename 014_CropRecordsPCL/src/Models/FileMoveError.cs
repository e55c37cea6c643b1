/*
 * Records the source and destination paths of one failed file move, both defaulting to empty.
 */
using NodaTime.TimeZones;

namespace CropRecordsPCL.Models;

public class FileMoveError
{
    public string SourceFilePath { get; set; } = "";
    public string DestinationFilePath { get; set; } = "";
}
