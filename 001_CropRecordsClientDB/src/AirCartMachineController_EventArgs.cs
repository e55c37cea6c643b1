/*
 * Event arguments that add an air cart ID and a machine controller ID to CR_EventArgs.
 */
using System;
using CropRecordsPCL.Sync;

namespace CropRecordsClientDB
{
    public class AirCartMachineController_EventArgs : CR_EventArgs
    {
        public Guid AirCartID = Guid.Empty;
        public Guid AirCartMachineControllerID = Guid.Empty;
    }
}
