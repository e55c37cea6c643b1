/*
 * Stored columns of a fertility plan: title, description, crop year, creation date, and IDs of its
 * farm, a farm contact and a price list.
 */
using System;

namespace CropRecordsPCL.Models
{
    public interface IFertilityPlanProperties
    {
        int CropYear { get; set; }
        DateTime DateCreated { get; set; }
        string Description { get; set; }
        Guid FarmContactID { get; set; }
        Guid FarmID { get; set; }
        Guid FertilityPlanID { get; set; }
        string FertilityPlanTitle { get; set; }
        Guid PriceListID { get; set; }
    }
}
