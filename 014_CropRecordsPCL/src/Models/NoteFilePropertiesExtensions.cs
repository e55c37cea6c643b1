/*
 * Copies note-file link fields between the interface and a plain DTO, in both directions.
 */
namespace CropRecordsPCL.Models;

public class NoteFileDto : INoteFileProperties
{
    public Guid NoteFileID { get; set; }
    public Guid NoteID { get; set; }
    public Guid FileReferenceID { get; set; }
    public Guid GPSLocationID { get; set; }
}

public static class NoteFilePropertiesExtensions
{
    public static NoteFileDto ToDto(this INoteFileProperties that)
    {
        return new NoteFileDto
        {
            NoteFileID = that.NoteFileID,
            NoteID = that.NoteID,
            FileReferenceID = that.FileReferenceID,
            GPSLocationID = that.GPSLocationID
        };
    }

    /// <summary>
    /// Copies onto an existing target. NoteFileID is overwritten only when includeId is true, so by
    /// default the target keeps its own identity.
    /// </summary>
    public static void FromDto(this INoteFileProperties that, INoteFileProperties source, bool includeId = false)
    {
        that.NoteID = source.NoteID;
        that.FileReferenceID = source.FileReferenceID;
        that.GPSLocationID = source.GPSLocationID;

        if (includeId)
        {
            that.NoteFileID = source.NoteFileID;
        }
    }
}
