/*
 * Holds a note attachment's file name, path and identifiers, all defaulting to empty.
 */
namespace CropRecordsPCL.Models;

public class NoteAttachmentStub
{
    public string FileName = "";
    public Guid NoteFileID = Guid.Empty;
    public Guid FileReferenceID = Guid.Empty;
    public string FilePath = "";
}
