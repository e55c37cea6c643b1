/*
 * Holds one farm row of the soil sampling prefix report, copying the farm name and soil test
 * prefix from a server sync result.
 */
using CropRecordsPCL.Sync;
using System.Xml.Serialization;

namespace CropRecordsPCL.Reports
{
    [XmlType("Farm")]
    public class CompanySoilSamplingPrefixReportFarm
    {
        public string FarmName { get; set; } = "";
        public string SoilSamplingPrefix { get; set; } = "";
        public void Load(ServerSync_GetSoilTestSampleNamesForAllFarmsResult_Farm_V1 farmFromServer)
        {
            FarmName = farmFromServer.FarmName;
            SoilSamplingPrefix = farmFromServer.SoilTestPrefix;
        }
    }
}
