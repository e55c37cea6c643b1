using CropRecordsClientDB;
using CropRecordsPCL;
using CropRecordsPCL.GIS.Yield;
using CropRecordsPCL.Models;
using Microsoft.Extensions.Logging;
using System.Linq;

namespace DalbeZo.Views.YieldPotentialProgram.CropPlantingYieldByZoneEditor
{
    /// <summary>
    /// Fills a planting's ten zone yields from its SWAT map and yield map: each zone's average,
    /// spread, acres and share of the field average, with the yield goal of that zone from the
    /// chosen prescription. Zone yield records are made for zones that have none.
    /// </summary>
    [SRDITransient]
    public class YPPYieldByZoneGenerator
    {
        private readonly YieldByZoneCalculator _yieldByZoneCalculator;
        private readonly IVariableRatePrescription_Manager _variableRatePrescriptionManager;

        public YPPYieldByZoneGenerator(ILogger<YieldByZoneCalculator> logger, IVariableRatePrescription_Manager variableRatePrescriptionManager)
        {
            _yieldByZoneCalculator = new YieldByZoneCalculator(logger);
            _variableRatePrescriptionManager = variableRatePrescriptionManager;
        }

        /// <summary>
        /// With keepExistingYields, zones that already hold a yield are left as they are. Nothing is
        /// written when either map is missing.
        /// </summary>
        public void AutoGenerateYieldByZone(ICropPlanting cropPlanting, IClientDeviceUser clientDeviceUser, bool keepExistingYields,
            string swatMapPath, string yieldMapPath, VariableRatePrescription? prescription)
        {
            var yieldByZone = _yieldByZoneCalculator.CalculateYieldByZone(swatMapPath, yieldMapPath, cropPlanting.IFarm.UtmZoneInt());
            if (yieldByZone == null)
                return;

            double[]? yieldGoals = null;
            if (prescription != null && _variableRatePrescriptionManager.GetPrescriptionData(prescription) is VariableRatePrescription_Data_V1 data)
                yieldGoals = data.YieldGoals;

            var existing = cropPlanting.ICropPlantingZoneYieldsForTenZones();
            var dbInfo = ((CropPlanting)cropPlanting).DBInfo;
            for (int zone = 1; zone <= 10; zone++)
            {
                var zoneYield = yieldByZone.ZoneYields.First(t => t.Zone == zone.ToString());
                var record = existing.FirstOrDefault(t => t.Zone == zone.ToString())
                             ?? new CropPlantingZoneYield(dbInfo) { CropPlantingID = cropPlanting.CropPlantingID, Zone = zone.ToString() };
                if (keepExistingYields && record.YieldAverage != 0)
                    continue;

                record.YieldAverage = zoneYield.YieldAvg;
                record.YieldStdDev = zoneYield.YieldStdDev;
                record.YieldMin = zoneYield.YieldMin;
                record.YieldMax = zoneYield.YieldMax;
                record.PercentOfFieldAverage = zoneYield.PercentOfFieldAverage;
                record.ZoneAcres = zoneYield.ZoneAcres;
                record.YieldUnit = yieldByZone.ZoneYieldUnit;
                if (yieldGoals != null && yieldGoals.Length >= zone)
                    record.YieldGoal = yieldGoals[zone - 1];
                record.Save();
            }
        }
    }
}
