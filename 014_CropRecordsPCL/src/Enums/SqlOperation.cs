/*
 * Kinds of SQL operation, with separate single and many selects.
 */
namespace CropRecordsPCL.Enums;
public enum SqlOperation
{
    Select,
    SelectOne,
    SelectMany,
    Create,
    Update,
    Delete
}
