using CropRecordsPCL.Models;
using CropRecordsPCL.Models.FileSync;

namespace CropRecordsPCL.WaterModel.QualeVex2
{
    /// <summary>
    /// What one QualeVex model request is built from: the field, its season, its soil table and
    /// the paths of its zone and elevation grids.
    /// </summary>
    public class QualeVexRequestArgs
    {
        public string RequestType { get; set; } = string.Empty;
        public IField Field { get; set; }
        public Guid FieldID { get; set; }
        public ICropPlanting CropPlanting { get; set; }
        public ICropPlantingHydrology CropPlantingHydrology { get; set; }
        public IFieldHydrology FieldHydrology { get; set; }
        public FieldSoilPropertiesTable FieldSoilPropertiesTable { get; set; }
        public DateTime FirstSoilMoistureDate { get; set; }
        public DateTime LastSoilMoistureDate { get; set; }
        public DateTime SeedingDate { get; set; }
        public DateTime ModelStartDate { get; set; }
        public DateTime ModelEndDate { get; set; }
        public FileSyncTopicAdapter GKFieldTopicAdapter { get; set; }
        public string ElevationGridPath { get; set; } = string.Empty;
        public string ZoneGridPath { get; set; } = string.Empty;
    }
}
