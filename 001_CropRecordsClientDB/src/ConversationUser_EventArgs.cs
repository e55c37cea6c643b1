using System;
using CropRecordsPCL;

namespace CropRecordsClientDB
{
    /// <summary>
    /// Describes a changed conversation member; user id and contact id are both carried.
    /// </summary>
    public class ConversationUser_EventArgs : CR_EventArgs
    {
        public Guid ConversationID = Guid.Empty;
        public Guid UserID = Guid.Empty;  // should be the same as the ContactID
        public Guid ContactID = Guid.Empty;  // same as UserID
        public string FullName = "";

        public bool Deleted = false;
    }
}
