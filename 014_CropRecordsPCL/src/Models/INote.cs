/*
 * Extends INoteProperties with the note's farm contact, save, load and delete calls that report
 * success as bool, and a list of attachment stubs.
 */
using CropRecordsPCL.Models;
using System.Collections.Generic;

namespace CropRecordsPCL.Models
{
    public interface INote : INoteProperties
    {
        IFarmContact IFarmContact { get; set; }

        bool Delete();
        bool Delete(bool AddRevision);
        bool Load(System.Guid NoteIDToLoad);
        bool Reload();
        System.Guid RowID();
        bool Save();

        List<NoteAttachmentStub> IAttachments();
    }
}
