/*
 * Event data naming the farm and seeding rate that changed.
 */
using System;
using CropRecordsPCL.Enums;

namespace CropRecordsClientDB
{
  public class FarmSeedingRate_EventArgs : CR_EventArgs
  {
    public Guid FarmID = Guid.Empty;
    public Guid FarmSeedingRateID = Guid.Empty;

  }
}
