/*
 * Lists a planting's stored fields: Guid keys for the planting, farm, field and field region, the
 * crop year, acreage and its field link, neighbouring crops on four sides, progress values and a
 * date span.
 */
using System;


namespace CropRecordsPCL.Models
{
    public interface ICropPlantingProperties
    {
        double Acres { get; set; }
        bool AcresLinkedToField { get; set; }
        bool Active { get; set; }
        System.Guid CropPlantingID { get; set; }
        System.String CropToEast { get; set; }
        System.String CropToNorth { get; set; }
        System.String CropToSouth { get; set; }
        System.String CropToWest { get; set; }
        int CropYear { get; set; }
        System.Guid FarmID { get; set; }
        System.Guid FieldID { get; set; }
        System.Guid FieldRegionID { get; set; }
        /// <summary>
        /// Both percent-complete values are typed as short.
        /// </summary>
        short HarvestPercentComplete { get; set; }
        string PlantingDescription { get; set; }
        short SeedingPercentComplete { get; set; }
        /// <summary>
        /// StartDate and EndDate are DateOnly, so no time of day is kept.
        /// </summary>
        DateOnly StartDate { get; set; }
        DateOnly EndDate { get; set; }
    }
}
