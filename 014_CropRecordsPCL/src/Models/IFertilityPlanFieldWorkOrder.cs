/*
 * Links a field work order to a fertility plan with a sort position; load, save and both delete
 * overloads return bool.
 */
using System;

namespace CropRecordsPCL.Models
{
    public interface IFertilityPlanFieldWorkOrder
    {
        bool Delete();

        bool Delete(bool AddRevision);

        bool Load(Guid FertilityPlanFieldWorkOrderIDToLoad);
        Guid RowID();
        bool Save();

        Guid FertilityPlanFieldWorkOrderID { get; set; }
        Guid FertilityPlanID { get; set; }
        Guid FieldWorkOrderID { get; set; }
        long SortOrder { get; set; }
    }
}
