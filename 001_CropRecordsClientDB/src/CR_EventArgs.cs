/*
 * Event data carrying a verb (default Unknown) and a source screen Guid (default empty).
 */
#nullable disable
using System;

namespace CropRecordsClientDB
{
    public class CR_EventArgs : EventArgs
    {
        public CREventTypeVerb EventTypeVerb = CREventTypeVerb.Unknown;
        public Guid SourceScreen = Guid.Empty;
    }
}
