/*
 * Carries an air cart ID and a tank configuration ID with an event; both start as Guid.Empty.
 */
using CropRecordsPCL.Models;
using System;

namespace CropRecordsClientDB
{
    public class AirCartTankConfiguration_EventArgs : CR_EventArgs
    {
        public Guid AirCartID = Guid.Empty;
        public Guid AirCartTankConfigurationID = Guid.Empty;
    }
}
