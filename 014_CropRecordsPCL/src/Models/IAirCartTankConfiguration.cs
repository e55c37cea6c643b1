/*
 * Tank configuration for an air cart, tied by ID to the cart, a machine controller and a template
 * configuration. Per-tank data is held in arrays.
 */
using System;

namespace CropRecordsPCL.Models
{
    public interface IAirCartTankConfiguration
    {
        Guid AirCartID { get; set; }
        Guid AirCartMachineControllerID { get; set; }
        Guid AirCartTankConfigurationID { get; set; }
        Guid AirCartTemplateTankConfigurationID { get; set; }
        string ConfigurationType { get; set; }
        string Description { get; set; }
        /// <summary>
        /// These arrays are get-only, so the array references cannot be replaced through this
        /// interface, though their elements can still be written.
        /// </summary>
        string[] TankFertPlacements { get; }
        string[] TankOperations { get; }
        Double[] TankPcts { get; }
        string[] TankProducts { get; }
        Double[] TankRates { get; }
        Double[] TankSizes { get; }
        string TankSizeUnits { get; set; }

        void Delete();
        void Delete(Boolean AddRevision);
        Guid RowID();
        void Save();
    }
}
