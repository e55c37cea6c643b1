/*
 * Event data that carries the ID of the air drill opener type an event refers to.
 */
using CropRecordsPCL;
using System;

namespace CropRecordsClientDB
{
    public class AirDrillOpenerType_EventArgs : CR_EventArgs
    {
        public Guid AirDrillOpenerTypeID = Guid.Empty;
    }
}
