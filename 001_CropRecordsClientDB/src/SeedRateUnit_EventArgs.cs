/*
 * Event data carrying one seed rate unit ID, Guid.Empty by default.
 */
using System;



namespace CropRecordsClientDB
{
    public class SeedRateUnit_EventArgs : CR_EventArgs
    {
        public Guid SeedRateUnitID = Guid.Empty;

    }

}
