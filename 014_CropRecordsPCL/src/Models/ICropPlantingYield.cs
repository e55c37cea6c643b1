/*
 * Declares a yield record for a planting, optionally tied to one of its varieties. It holds grain
 * quality values, a total quantity and a yield, each with unit strings where given.
 */
using System;


namespace CropRecordsPCL.Models
{
    public interface ICropPlantingYield
    {
        /// <summary>
        /// Bushel weight, dockage, the two percentages, protein and total quantity are all typed as
        /// strings. Yield is the only numeric measure.
        /// </summary>
        string BushelWeight { get; set; }
        string BushelWeightUnit { get; set; }
        ICropPlanting ICropPlanting { get; set; }
        System.Guid CropPlantingID { get; set; }
        /// <summary>
        /// A yield carries both a variety link and a planting link, each as a navigation property
        /// and a Guid.
        /// </summary>
        ICropPlantingVariety ICropPlantingVariety { get; set; }
        System.Guid CropPlantingVarietyID { get; set; }
        System.Guid CropPlantingYieldID { get; set; }
        string Dockage { get; set; }
        string PercentFusarium { get; set; }
        string PercentGreen { get; set; }
        string Protein { get; set; }
        string TotalQuantity { get; set; }
        string TotalQuantityUnit { get; set; }
        double Yield { get; set; }
        string YieldUnit { get; set; }

        void Delete();
        void Delete(System.Boolean AddRevision);
        System.Boolean Load(System.Guid CropPlantingYieldIDToLoad);
        System.Boolean Reload();
        System.Guid RowID();
        void Save();
    }
}
