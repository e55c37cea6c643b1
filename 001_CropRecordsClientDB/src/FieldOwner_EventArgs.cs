/*
 * Carries the owner and field IDs as data for a field-owner change event.
 */
using System;

namespace CropRecordsClientDB
{
    public class FieldOwner_EventArgs : CR_EventArgs
    {

        public Guid FieldOwnerID = Guid.Empty;

        public Guid FieldID = Guid.Empty;

    }
}
