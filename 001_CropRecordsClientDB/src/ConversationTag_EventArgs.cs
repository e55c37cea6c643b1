/*
 * Carries a changed conversation tag's key, description and flags, with empty or false defaults.
 */
using System;
using CropRecordsPCL;

namespace CropRecordsClientDB
{
    public class ConversationTag_EventArgs : CR_EventArgs
    {
        public Guid ConversationID = Guid.Empty;
        public Guid RowID = Guid.Empty;
        public string RowType = "";

        public string Description = "";

        public bool Deleted = false;

        public bool Unsent = false;
    }
}
