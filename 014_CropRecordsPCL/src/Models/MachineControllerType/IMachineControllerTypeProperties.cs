/*
 * Description of a machine controller: name, manufacturer, version, a prescription template, an
 * obsolete flag, polygon data, two character flags for names, and settings held as JSON text.
 */
using System;

namespace CropRecordsPCL.Models.MachineControllerType
{
    /// <summary>
    /// INTerface.
    /// </summary>
    public interface IMachineControllerTypeProperties
    {
        Guid MachineControllerTypeID { get; set; }
        string MachineControllerName { get; set; }
        string Description { get; set; }
        string Manufacturer { get; set; }
        string ControllerVersion { get; set; }
        string PrescriptionTemplate { get; set; }
        bool Obsolete { get; set; }


        string Polygons { get; set; }
        bool NoCharsInName { get; set; }
        bool NoCharsInFieldOrCrop { get; set; }

        /// <summary>
        /// Held as a raw string, so readers must parse the JSON themselves.
        /// </summary>
        String SettingsJson { get; set; }
    }
}
