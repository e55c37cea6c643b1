/*
 * A crop planting attached to a fertility plan, with navigation to both and a method listing its
 * planting blends. LoadFromDataRow here returns void, while the two blend interfaces return bool
 * from theirs.
 */
using System;
using System.Collections.Generic;
using System.Data;

namespace CropRecordsPCL.Models
{
    public interface IFertilityPlanCropPlanting : IFertilityPlanCropPlantingProperties
    {
        ICropPlanting ICropPlanting { get; set; }
        IFertilityPlan IFertilityPlan { get; set; }
        bool Delete();

        bool Delete(bool AddRevision);

        bool Load(Guid FertilityPlanCropPlantingIDToLoad);
        void LoadFromDataRow(DataRow dr1);
        bool Reload();
        Guid RowID();
        bool Save();
        List<IFertilityPlanCropPlantingBlend> IFertilityPlanCropPlantingBlends();
    }
}
