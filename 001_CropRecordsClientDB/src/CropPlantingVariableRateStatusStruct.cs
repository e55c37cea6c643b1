/*
 * Public-field record of field and planting IDs, name, status, crop year, crops planted text, a
 * prescription file name and an open work order count.
 */
using System;

namespace CropRecordsClientDB
{
    public class CropPlantingVariableRateStatusStruct
    {
        public Guid FieldID = Guid.Empty;
        public Guid CropPlantingID = Guid.Empty;
        public string FieldName = "";
        public string Status = "";

        public int CropYear = 0;
        public string CropsAndVarietiesPlantedString = "";
        public string PrescriptionFileName = "";

        public long NumberOfOpenWorkOrders = 0;
    }
}
