/*
 * Event data naming the note and the note file a change concerns; both are Guid.Empty until set.
 */
using System;

namespace CropRecordsClientDB
{
    public class NoteFile_EventArgs : CR_EventArgs
    {
        public Guid NoteID = Guid.Empty;
        public Guid NoteFileID = Guid.Empty;
    }
}
