/*
 * Carries a file instance's ID, name, reference and source IDs, ready flag and timestamp, with
 * extension methods copying them into a new DTO or onto an existing object.
 */
using System;

namespace CropRecordsPCL.Models;

public class FileInstanceDto : IFileInstanceProperties
{
    public Guid FileInstanceID { get; set; }

    public string FileName { get; set; }

    public Guid FileReferenceID { get; set; }
    public Guid FileSourceID { get; set; }
    public bool Ready { get; set; }
    public long TimeStamp { get; set; }
}

public static class FileInstanceExtensions
{
    /// <summary>
    /// A new DTO with all six properties copied.
    /// </summary>
    public static FileInstanceDto ToDto(this IFileInstanceProperties source)
    {
        return new FileInstanceDto
        {
            FileInstanceID = source.FileInstanceID,
            FileName = source.FileName,
            FileReferenceID = source.FileReferenceID,
            Ready = source.Ready,
            TimeStamp = source.TimeStamp,
            FileSourceID = source.FileSourceID
        };
    }

    /// <summary>
    /// Copies the five non-ID properties onto target; FileInstanceID is overwritten only when
    /// includeId is true.
    /// </summary>
    public static void FromDto(this IFileInstanceProperties target, IFileInstanceProperties source,
        bool includeId = false)
    {
        target.FileName = source.FileName;
        target.FileReferenceID = source.FileReferenceID;
        target.Ready = source.Ready;
        target.TimeStamp = source.TimeStamp;
        target.FileSourceID = source.FileSourceID;

        if (includeId) target.FileInstanceID = source.FileInstanceID;
    }
}
