/*
 * A farm with its id, name and fields, each field carrying its own id and name.
 */
namespace CropRecordsPCL.Models.QualeVex.QualeVexIOT;

public class SystemFarmFieldLocationDto
{
    public Guid FarmId { get; set; }
    public string FarmName { get; set; }
    
    /// <summary>
    /// A new instance starts with an empty list rather than null.
    /// </summary>
    public List<FieldInfo> Fields { get; set; } = new List<FieldInfo>();
}

public class FieldInfo
{
    public Guid FieldId { get; set; }
    public string FieldName { get; set; }
}
