/*
 * A field's soil properties table, held as JSON text with a JsonVersion and exposed get-only as
 * FieldSoilPropertiesTable.
 */
using System;

namespace CropRecordsPCL.Models
{
    public interface IFieldSoilProperties
    {
        Guid FieldID { get; set; }
        FieldSoilPropertiesTable FieldSoilPropertiesTable { get; }
        string JsonVersion { get; set; }
        string SoilPropertiesTableJson { get; set; }

        bool Save();

        bool Reload();
    }
}
