/*
 * Defines the yield data query, by crop years and farm IDs, and its nested result. Farms contain
 * fields, fields contain crop plantings tagged with a crop year, and each planting holds yield
 * records by zone. Each zone record keeps yield statistics, acreage and the yield goal as numbers.
 * Soil and financial values are kept as strings, so callers parse them themselves.
 */
namespace CropRecordsPCL.ServerConnection
{
    public class AdminYppGetYieldDataRequestDTO
    {
        public List<int> CropYears { get; set; } = new List<int>();
        public List<Guid> FarmIDs { get; set; } = new List<Guid>();
    }

    public class AdminYppGetYieldDataResultDTO
    {
        public List<AdminYppGetYieldDataResultFarmDTO> Farms { get; set; } = new List<AdminYppGetYieldDataResultFarmDTO>();
    }

    public class AdminYppGetYieldDataResultFarmDTO
    {
        public Guid FarmID { get; set; } = Guid.Empty;
        public string FarmName { get; set; } = "";
        public List<AdminYppGetYieldDataResultFieldDTO> Fields { get; set; } = new List<AdminYppGetYieldDataResultFieldDTO>();
    }

    public class AdminYppGetYieldDataResultFieldDTO
    {
        public Guid FieldID { get; set; } = Guid.Empty;
        public string FieldName { get; set; } = "";
        public List<AdminYppGetYieldDataResultCropPlantingDTO> CropPlantings { get; set; } = new List<AdminYppGetYieldDataResultCropPlantingDTO>();
    }

    public class AdminYppGetYieldDataResultCropPlantingDTO
    {
        /// <summary>
        /// The year of this planting, so one field can list plantings from several requested years.
        /// </summary>
        public int CropYear { get; set; }
        public Guid CropPlantingID { get; set; } = Guid.Empty;
        public string Crop { get; set; } = "";
        public string Variety { get; set; } = "";
        public List<AdminYppGetYieldDataResultCropPlantingZoneYieldDTO> CropPlantingZoneYields = new List<AdminYppGetYieldDataResultCropPlantingZoneYieldDTO>();
    }
    
    public class AdminYppGetYieldDataResultCropPlantingZoneYieldDTO
    {
        /// <summary>
        /// Identifies this zone yield record. The readable zone label is in Zone.
        /// </summary>
        public Guid CropPlantingZoneYieldID { get; set; } = Guid.Empty;
        public string Zone { get; set; } = "";

        /// <summary>
        /// Summary statistics of yield for the zone, expressed in the unit named by YieldUnit.
        /// </summary>
        public double YieldAverage { get; set; }
        public double YieldStdDev { get; set; }
        public double YieldMin { get; set; }
        public double YieldMax { get; set; }
        /// <summary>
        /// The zone's yield compared with the field average.
        /// </summary>
        public double PercentOfFieldAverage { get; set; }

        public string YieldUnit { get; set; } = "";
        public double ZoneAcres { get; set; }

        /// <summary>
        /// The values from here through ExpectedProfit are strings. An empty string means no value,
        /// and any arithmetic needs parsing first.
        /// </summary>
        public string N { get; set; } = "";
        public string P { get; set; } = "";
        public string K { get; set; } = "";
        public string S { get; set; } = "";
        public string OM { get; set; } = "";
        public string pH { get; set; } = "";
        public string Cu { get; set; } = "";
        public string Zn { get; set; } = "";
        public string Salinity { get; set; } = "";
        public string Stability { get; set; } = "";
        public string Expenses { get; set; } = "";
        public string Income { get; set; } = "";
        public string Profit { get; set; } = "";
        public string ExpectedProfit { get; set; } = "";
        
        /// <summary>
        /// Defaults to zero, which looks the same as an explicit goal of zero.
        /// </summary>
        public double YieldGoal { get; set; } = 0;
    }
}
