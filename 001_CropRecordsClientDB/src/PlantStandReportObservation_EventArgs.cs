/*
 * Holds the five IDs of a plant stand report observation for a change event. Each ID starts at
 * Guid.Empty until it is set.
 */
using CropRecordsPCL.Sync;
using System;

namespace CropRecordsClientDB
{
    public class PlantStandReportObservation_EventArgs : CR_EventArgs
    {
        public Guid PlantStandReportObservationID = Guid.Empty;
        public Guid PlantStandReportID = Guid.Empty;
        public Guid PlantStandObservationID = Guid.Empty;
        public Guid FieldID = Guid.Empty;
        public Guid CropPlantingID = Guid.Empty;
    }
}
