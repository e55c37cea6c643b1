/*
 * Holds the report and farm IDs for a plant stand report change event.
 */
using CropRecordsPCL.Sync;
using System;

namespace CropRecordsClientDB
{
    public class PlantStandReport_EventArgs : CR_EventArgs
    {
        public Guid PlantStandReportID = Guid.Empty;
        public Guid FarmID = Guid.Empty;
    }
}
