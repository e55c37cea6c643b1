/*
 * Declares a region of a field: its field Guid, description, region type, an Obsolete flag, and a
 * Shape string whose encoding ShapeFormat names.
 */
using System;

namespace CropRecordsPCL.Models.Field.FieldRegion;

public interface IFieldRegionProperties
{
    public Guid FieldID { get; set; }
    public Guid FieldRegionID { get; set; }
    public string Description { get; set; }
    public string FieldRegionType { get; set; }
    public bool Obsolete { get; set; }
    public string Shape { get; set; }
    public string ShapeFormat { get; set; }
}
