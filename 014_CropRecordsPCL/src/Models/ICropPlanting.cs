/*
 * Extends the planting properties with farm and field navigation, ordering via IComparable,
 * persistence calls, and lookups that return related records. Those records include work orders,
 * yields, varieties, prescriptions and their exports, fertility-plan links, zone yields, a
 * hydrology record, a summary image and a report.
 */
using System;
using System.Collections.Generic;


namespace CropRecordsPCL.Models
{
    public interface ICropPlanting : ICropPlantingProperties, IComparable<ICropPlanting>
    {
        IFarm IFarm { get; set; }
        IField IField { get; set; }
        bool ExistsInDatabase { get; set; }

        int CompareTo(ICropPlanting cropPlanting2);
        bool Delete();
        bool Save();
        ICropPlantingHydrology CropPlantingHydrology();
        string CropsAndVarietiesPlantedString();
        List<IFieldWorkOrder> IFieldWorkOrders();
        /// <summary>
        /// Three filtered work-order lists follow: harvesting, seeding and spray. IFieldWorkOrders
        /// above takes no filter.
        /// </summary>
        List<IFieldWorkOrder> IFieldWorkOrdersWithHarvesting();
        List<IFieldWorkOrder> IFieldWorkOrdersWithSeeding();
        List<IFieldWorkOrder> IFieldWorkOrdersWithSpray();
        /// <summary>
        /// The flag selects whether variety-level yields are returned together with planting-level
        /// ones.
        /// </summary>
        List<ICropPlantingYield> ICropPlantingYields(bool includeCropPlantingVarietyYields);
        List<ICropPlantingVariety> IVarieties();
        List<IVariableRatePrescriptionExport> IVariableRatePrescriptionExports();
        List<IFertilityPlanCropPlanting> IFertilityPlanCropPlantings();
        double IEstimatedAcresGPS();
        /// <summary>
        /// Picks one summary image by its type and name strings.
        /// </summary>
        ICropPlantingSummaryImage GetICropPlantingSummaryImage(string summaryImageType, string summaryImageName);
        IYPPReport GetIYPPReport();
        List<ICropPlantingZoneYield> ICropPlantingZoneYields();
        List<ICropPlantingZoneYield> ICropPlantingZoneYieldsForTenZones();
        List<IVariableRatePrescription> IVariableRatePrescriptions();
    }
}
