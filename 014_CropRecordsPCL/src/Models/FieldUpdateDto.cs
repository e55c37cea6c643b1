/*
 * Identical to FieldDto, including its required field name rule, under a separate type name.
 */
namespace CropRecordsPCL.Models;

public class FieldUpdateDto : FieldDto
{
}
