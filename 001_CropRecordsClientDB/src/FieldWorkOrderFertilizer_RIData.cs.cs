/*
 * Carries the row, work order and fertilizer IDs of a changed row, each defaulting to Guid.Empty.
 */
using System;

namespace CropRecordsClientDB
{
    public class FieldWorkOrderFertilizer_EventArgs : CR_EventArgs
    {
        public Guid FieldWorkOrderFertilizerID = Guid.Empty;
        public Guid FieldWorkOrderID = Guid.Empty;
        public Guid FertilizerID = Guid.Empty;
    }
}
