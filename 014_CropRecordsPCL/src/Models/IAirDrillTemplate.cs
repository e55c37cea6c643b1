/*
 * Template for an air drill model, given by manufacturer, model and drill type. Its widths and row
 * spacings are kept as strings, each with one shared unit property.
 */
using System;
using System.Collections.Generic;

namespace CropRecordsPCL.Models
{
    public interface IAirDrillTemplate
    {
        Guid AirDrillTemplateID { get; set; }
        string DrillType { get; set; }
        string DrillWidths { get; set; }
        string DrillWidthUnit { get; set; }
        string Manufacturer { get; set; }
        string Model { get; set; }
        bool Obsolete { get; set; }
        /// <summary>
        /// Packer types come in three forms: a get-only string, a settable JSON string and a
        /// settable list of strings.
        /// </summary>
        string PackerTypes { get; }
        string PackerTypesJSON { get; set; }
        List<string> PackerTypesList { get; set; }
        string RowSpacings { get; set; }
        string RowSpacingUnit { get; set; }

        void Delete();
        void Delete(Boolean AddRevision);
        Guid RowID();
        void Save();
    }
}
