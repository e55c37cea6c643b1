/*
 * Public-field record of field and crop planting IDs, field name, status text, crop year, crops
 * planted text and an open work order count.
 */
using System;

namespace CropRecordsClientDB
{
    public class CropPlantingScoutingStatusStruct
    {
        public Guid FieldID = Guid.Empty;
        public Guid CropPlantingID = Guid.Empty;
        public string FieldName = "";
        public string Status = "";

        public int CropYear = 0;
        public string CropsAndVarietiesPlantedString = "";

        public long NumberOfOpenWorkOrders = 0;
    }
}
