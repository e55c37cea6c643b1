/*
 * Public-field record of field and planting IDs, name, status, crop year, crops planted, planted
 * date as text, seeding percent, open work order count and status.
 */
using System;

namespace CropRecordsClientDB
{
    public class CropPlantingSeedingStatusStruct
    {
        public Guid FieldID = Guid.Empty;
        public Guid CropPlantingID = Guid.Empty;
        public string FieldName = "";
        public string Status = "";

        public int CropYear = 0;
        public string CropsAndVarietiesPlantedString = "";
        public string DatePlanted = "";

        public int SeedingPercentComplete = 0;

        public long NumberOfOpenWorkOrders = 0;
        public string WorkOrderStatus = "";
    }
}
