/*
 * Event data that carries the ID of the air drill fert placement an event refers to.
 */
using CropRecordsPCL;
using System;

namespace CropRecordsClientDB
{
    public class AirDrillFertPlacement_EventArgs : CR_EventArgs
    {
        public Guid AirDrillFertPlacementID = Guid.Empty;
    }
}
