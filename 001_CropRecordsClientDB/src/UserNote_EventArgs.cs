/*
 * Carries the note ID, user ID and viewed flag of a changed user note.
 */
using System;

namespace CropRecordsClientDB
{
    public class UserNote_EventArgs :CR_EventArgs
    {
        public Guid NoteID = Guid.Empty;
        public Guid UserID = Guid.Empty;

        public Boolean Viewed;





      }
}
