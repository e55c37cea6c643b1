/*
 * Carries the three IDs of a changed field operation blend; each defaults to Guid.Empty.
 */
using System;

namespace CropRecordsClientDB
{
    public class FieldOperationBlend_EventArgs : CR_EventArgs
    {
        public Guid FieldOperationBlendID = Guid.Empty;
        public Guid FieldOperationID = Guid.Empty;
        public Guid BlendID = Guid.Empty;
    }
}
