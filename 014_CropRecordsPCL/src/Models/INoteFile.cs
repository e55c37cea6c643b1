/*
 * Adds bool-returning load, save and delete calls and a RowID to the note-file property set.
 */
namespace CropRecordsPCL.Models
{
    public interface INoteFile : INoteFileProperties
    {
        bool Delete();
        bool Delete(bool AddRevision);
        bool Load(System.Guid NoteFileIDToLoad);
        System.Guid RowID();
        bool Save();
    }
}
