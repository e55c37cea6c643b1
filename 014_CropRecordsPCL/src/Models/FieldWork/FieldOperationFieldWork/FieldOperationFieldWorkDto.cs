/*
 * Describes a field work entry of a field operation as an interface, a plain data class and copy
 * extensions. The entry is linked by Guid to its field operation and to a field work item of a
 * work order, and carries a type string and notes.
 */
namespace CropRecordsPCL.Models.FieldWork.FieldOperationFieldWork;

public interface IFieldOperationFieldWorkProperties
{
    Guid FieldOperationFieldWorkID { get; set; }
    Guid FieldOperationID { get; set; }
    Guid FieldWorkOrderFieldWorkID { get; set; }
    string FieldWorkType { get; set; }
    string Notes { get; set; }
}

public class FieldOperationFieldWorkDto : IFieldOperationFieldWorkProperties
{
    public Guid FieldOperationFieldWorkID { get; set; }
    public Guid FieldOperationID       { get; set; }
    public Guid FieldWorkOrderFieldWorkID  { get; set; }
    public string FieldWorkType              { get; set; }
    public string Notes                    { get; set; }
}

public static class FieldOperationFieldWorkPropertiesExtensions
{
    /// <summary>
    /// Copies all five properties, including the entry's own ID.
    /// </summary>
    public static FieldOperationFieldWorkDto ToDto(this IFieldOperationFieldWorkProperties source)
    {
        return new FieldOperationFieldWorkDto()
        {
            FieldOperationFieldWorkID = source.FieldOperationFieldWorkID,
            FieldOperationID = source.FieldOperationID,
            FieldWorkOrderFieldWorkID = source.FieldWorkOrderFieldWorkID,
            FieldWorkType = source.FieldWorkType,
            Notes = source.Notes,
        };
    }

    /// <summary>
    /// FieldOperationFieldWorkID is copied only when includeId is true. Both link IDs are always
    /// overwritten, so applying a copy can move an existing entry to another operation or work
    /// item.
    /// </summary>
    public static void FromDto(this IFieldOperationFieldWorkProperties target, IFieldOperationFieldWorkProperties source,
        bool includeId = false)
    {
        target.FieldWorkOrderFieldWorkID = source.FieldWorkOrderFieldWorkID;
        target.FieldOperationID = source.FieldOperationID;
        target.FieldWorkType = source.FieldWorkType;
        target.Notes = source.Notes;

        if (includeId)
        {
            target.FieldOperationFieldWorkID = source.FieldOperationFieldWorkID;
        }
    }
}
