/*
 * Lists a planted variety's fields: planting and variety Guids, the variety name and description,
 * and a seeding rate with its unit string.
 */
using System;


namespace CropRecordsPCL.Models
{
    public interface ICropPlantingVarietyProperties
    {
        System.Guid CropPlantingID { get; set; }
        System.Guid CropPlantingVarietyID { get; set; }
        System.String CropVarietyDescription { get; set; }
        System.Guid CropVarietyID { get; set; }
        System.String CropVarietyName { get; set; }
        double Rate { get; set; }
        string RateUnit { get; set; }
    }
}
