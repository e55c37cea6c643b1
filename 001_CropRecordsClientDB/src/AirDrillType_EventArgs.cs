/*
 * Event data that carries the ID of an air drill type.
 */
using System;

namespace CropRecordsClientDB
{
    public class AirDrillType_EventArgs : CR_EventArgs
    {
        public Guid AirDrillTypeID = Guid.Empty;
    }
}
