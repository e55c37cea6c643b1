/*
 * Event arguments that add a farm's identifier, Guid.Empty until assigned.
 */
using System;

namespace CropRecordsClientDB
{
    public class Farm_EventArgs : CR_EventArgs
    {
        public Guid FarmID = Guid.Empty;
    }
}
