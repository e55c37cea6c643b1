/*
 * Public-field record of field and crop planting details. Crop year, acres, yield and protein are
 * kept as strings, with CropYear starting at "0", and DateSeeded starts at default(DateTime)
 * because it has no initializer.
 */
using System;

namespace CropRecordsClientDB
{
    public class FieldCropYearStruct
    {
        public Guid FieldID = Guid.Empty;
        public string FieldName = "";
        public DateTime DateSeeded;
        public string CropYear = "0";
        public string DatePlanted = "";
        public bool AcresLinkedToField = false;
        public string CropPlantingAcres = "";
        public string Crop = "";
        public string CropVariety = "";
        public string PlantingDescription = "";
        public Guid CropPlantingID = Guid.Empty;

        public string Yield = "";
        public string Protein = "";
        public string Notes = "";
    }
}
