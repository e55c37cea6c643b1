/*
 * Public-field record of field and planting IDs, name, status, crop year, crops planted, harvest
 * percent, open work order count and status, and harvested date kept as text.
 */
using System;

namespace CropRecordsClientDB
{
    public class CropPlantingHarvestStatusStruct
    {
        public Guid FieldID = Guid.Empty;
        public Guid CropPlantingID = Guid.Empty;
        public string FieldName = "";
        public string Status = "";

        public int CropYear = 0;
        public string CropsAndVarietiesPlantedString = "";

        public int HarvestPercentComplete = 0;

        public long NumberOfOpenWorkOrders = 0;
        public string WorkOrderStatus = "";

        public string DateHarvested = "";
    }
}
