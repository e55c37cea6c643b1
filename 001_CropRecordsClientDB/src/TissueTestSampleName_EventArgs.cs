/*
 * Event payload carrying a sample name's ID and its field's ID.
 */
using System;

namespace CropRecordsClientDB
{
    public class TissueTestSampleName_EventArgs : CR_EventArgs
    {
        public Guid TissueTestSampleNameID = Guid.Empty;
        public Guid FieldID = Guid.Empty;
    }
}
