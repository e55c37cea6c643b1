/*
 * Describes an air cart, linked by ID to its template, its equipment record and its controller
 * type, and lists its machine controllers and tank configurations.
 */
using System;
using System.Collections.Generic;

namespace CropRecordsPCL.Models
{
    public interface IAirCart
    {
        Guid AirCartID { get; set; }
        Guid AirCartTemplateID { get; set; }
        string Description { get; set; }
        Guid EquipmentID { get; set; }
        string FilePrefix { get; set; }
        Guid MachineControllerTypeID { get; set; }
        string Manufacturer { get; set; }
        string Model { get; set; }

        void Delete();
        void Delete(Boolean AddRevision);
        Guid RowID();
        void Save();
        /// <summary>
        /// The includeObsolete flag matches the Obsolete property that IAirCartMachineController
        /// carries.
        /// </summary>
        List<IAirCartMachineController> IAirCartMachineControllers(bool includeObsolete);
        List<IAirCartTankConfiguration> IAirCartTankConfigurations();
    }
}
