/*
 * Declares a fertility plan that can load itself by ID, save and delete, and reach its farm and
 * its linked blends and crop plantings.
 */
using System;
using System.Collections.Generic;

namespace CropRecordsPCL.Models
{
    public interface IFertilityPlan : IFertilityPlanProperties
    {
        bool Delete();

        bool Delete(bool AddRevision);

        bool Load(Guid FertilityPlanIDToLoad);
        bool Save();
        IFarm IFarm { get; set; }

        /// <summary>
        /// The Obsolete attribute turns each call to these four members into a compiler warning
        /// that points to the repositories.
        /// </summary>
        [Obsolete("Use fertility plan repository instead")]
        void IFixFertilityPlanCropPlantingBlends();

        [Obsolete("Use fertility plan repository instead")]
        List<IFertilityPlanBlend> IFertilityPlanBlends();

        [Obsolete("Use crop planting repository instead")]
        IFertilityPlanCropPlanting IFertilityPlanCropPlanting(ICropPlanting cropPlanting);

        [Obsolete("Use fertility plan repository instead")]
        List<IFertilityPlanCropPlanting> IFertilityPlanCropPlantings();
    }
}
