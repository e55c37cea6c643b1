/*
 * Links a fertilizing unit template to a machine controller type through Guid keys.
 * IFertilizingUnit carries a MachineControllerTypeID of the same kind.
 */
using System;

namespace CropRecordsPCL.Models
{
    public interface IFertilizingUnitTemplateMachineController
    {
        string Description { get; set; }
        Guid FertilizingUnitTemplateID { get; set; }
        Guid FertilizingUnitTemplateMachineControllerID { get; set; }
        Guid MachineControllerTypeID { get; set; }

        void Delete();

        void Delete(bool AddRevision);

        Guid RowID();

        void Save();
    }
}
