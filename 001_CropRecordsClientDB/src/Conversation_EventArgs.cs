/*
 * Carries a conversation's ID and description for change events.
 */
using System;
using CropRecordsPCL;

namespace CropRecordsClientDB
{
    public class Conversation_EventArgs : CR_EventArgs
    {
        public Guid ConversationID = Guid.Empty;

        public string Description = "";
    }
}
