/*
 * Carries the batch ID and farm ID for a vrcalcbatch change event.
 */
using System;

namespace CropRecordsClientDB
{
    public class VRCalcBatch_EventArgs : CR_EventArgs
    {
        public Guid VRCalcBatchID = Guid.Empty;
        public Guid FarmID = Guid.Empty;
    }
}
