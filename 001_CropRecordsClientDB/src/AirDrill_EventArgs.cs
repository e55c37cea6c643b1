/*
 * Carries the air drill and equipment IDs of a changed row to handlers of change events.
 */
using CropRecordsClientDB;
using CropRecordsPCL.Models;
using System;

namespace CropRecordsClientDB
{
    public class AirDrill_EventArgs : CR_EventArgs
    {
        public AirDrill_EventArgs() : base()
        {
        }

        public Guid AirDrillID = Guid.Empty;
        public Guid EquipmentID = Guid.Empty;
    }
}
