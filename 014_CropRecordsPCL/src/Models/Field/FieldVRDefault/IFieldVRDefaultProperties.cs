/*
 * Declares a field's default prescription: FieldAbbrev, a map file reference Guid, and
 * prescription JSON with its format string.
 */
using System;

namespace CropRecordsPCL.Models.Field.FieldVRDefault;

public interface IFieldVRDefaultProperties
{
    public string FieldAbbrev { get; set; }
    public Guid FieldID { get; set; }
    public Guid MapFileReferenceID { get; set; }
    public string PrescriptionFormat { get; set; }
    public string PrescriptionJson { get; set; }
}
