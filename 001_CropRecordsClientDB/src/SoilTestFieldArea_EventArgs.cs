/*
 * Event data carrying the ID of a changed soil test field area, Guid.Empty until set.
 */
using System;
namespace CropRecordsClientDB
{
    public class SoilTestFieldArea_EventArgs : CR_EventArgs
    {
        public Guid SoilTestFieldAreaID = Guid.Empty; 
    }
}
