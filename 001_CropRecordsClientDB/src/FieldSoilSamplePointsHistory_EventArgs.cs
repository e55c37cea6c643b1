/*
 * Event data naming the changed history row and the field it belongs to.
 */
using System;

namespace CropRecordsClientDB
{
    public class FieldSoilSamplePointsHistory_EventArgs : CR_EventArgs
    {
        public Guid FieldSoilSamplePointsHistoryID = Guid.Empty;
        public Guid FieldID = Guid.Empty;
    }
}
