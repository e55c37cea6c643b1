/*
 * A blend entry on a fertility plan, linking to its fertilizer and blend objects; it can be filled
 * by ID or from a System.Data DataRow.
 */
using System;

namespace CropRecordsPCL.Models
{
    public interface IFertilityPlanBlend : IFertilityPlanBlendProperties
    {
        IFertilizer IFertilizer { get; set; }
        IBlend IBlend { get; set; }
        bool Delete();

        bool Delete(bool AddRevision);

        bool Load(Guid FertilityPlanBlendIDToLoad);
        bool LoadFromDataRow(System.Data.DataRow dr1);
        bool Reload();
        Guid RowID();
        bool Save();
    }
}
