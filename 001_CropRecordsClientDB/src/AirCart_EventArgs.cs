/*
 * Holds an event verb plus air cart and equipment IDs, defaulting to Unknown and Guid.Empty.
 */
using System;

namespace CropRecordsClientDB
{


    public class AirCart_EventArgs : EventArgs
    {
        public CREventTypeVerb EventTypeVerb = CREventTypeVerb.Unknown;
        public Guid AirCartID = Guid.Empty;
        public Guid EquipmentID = Guid.Empty;
        

    }


}
