/*
 * Event data that carries the IDs of a changed air drill config and its air drill.
 */
using System;

namespace CropRecordsClientDB;

public class AirDrillConfig_EventArgs : CR_EventArgs
{
    public Guid AirDrillConfigID = Guid.Empty;
    public Guid AirDrillID = Guid.Empty;
}
