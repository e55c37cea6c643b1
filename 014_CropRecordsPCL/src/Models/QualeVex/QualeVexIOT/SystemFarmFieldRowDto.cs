/*
 * One flat pairing of a farm and a field, with ids and names for both.
 */
namespace CropRecordsPCL.Models.QualeVex.QualeVexIOT;

public class SystemFarmFieldRowDto
{
    public Guid FarmId { get; set; }
    public string FarmName { get; set; }
    public Guid FieldId { get; set; }
    public string FieldName { get; set; }
}
