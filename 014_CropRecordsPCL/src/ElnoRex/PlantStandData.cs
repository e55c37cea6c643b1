/*
 * Holds plant-stand counts per image along with its bucket and path; the raw-data dictionary
 * groups such records under string keys.
 */
namespace CropRecordsPCL.ElnoRex
{
    public class PlantStandImageInfo
    {
        public Guid ImageId { get; set; }
        public string BucketName { get; set; }
        public string ImagePath { get; set; }
        public double PlantsPerAcre { get; set; }
        public double PlantsPerFoot { get; set; }
    }

    public class PlantStandRawDataDictionary : Dictionary<string, List<PlantStandRawData>>
    { }

    public class PlantStandRawData
    {
        /// <summary>
        /// Unlike PlantStandImageInfo, the raw record starts with empty defaults rather than null
        /// strings.
        /// </summary>
        public Guid ImageId { get; set; } = Guid.Empty;
        public string BucketName { get; set; } = String.Empty;
        public string ImagePath { get; set; } = String.Empty;
        public double PlantsPerAcre { get; set; }
        public double PlantsPerFoot { get; set; }
    }
}
