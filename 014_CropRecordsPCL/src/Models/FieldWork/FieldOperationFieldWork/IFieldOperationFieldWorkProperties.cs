/*
 * Declares field work done within one field operation, linked to its work order entry, with a type
 * string and notes.
 */
using System;

namespace CropRecordsPCL.Models.FieldWork.FieldOperationFieldWork;

public interface IFieldOperationFieldWorkProperties
{
    public Guid FieldOperationFieldWorkID { get; set; }
    public Guid FieldOperationID { get; set; }
    public Guid FieldWorkOrderFieldWorkID { get; set; }
    public string FieldWorkType { get; set; }
    public string Notes { get; set; }
}
