/*
 * A blend applied to one crop planting within a fertility plan, with blend and fertilizer
 * navigation and DataRow loading; Save and Delete return nothing.
 */
using System;
using System.Data;

namespace CropRecordsPCL.Models
{
    public interface IFertilityPlanCropPlantingBlend : IFertilityPlanCropPlantingBlendProperties
    {
        IBlend IBlend { get; set; }
        IFertilizer IFertilizer { get; set; }
        void Delete();

        void Delete(bool AddRevision);

        bool Load(Guid FertilityPlanCropPlantingBlendIDToLoad);
        bool LoadFromDataRow(DataRow dr1);

        Guid RowID();
        void Save();
    }
}
