/*
 * Names a soil type and its modifier; both start as empty strings.
 */
namespace CropRecordsPCL.Models.SwatSoils;

public class SoilDescription
{
    public string Type { get; set; } = string.Empty;
    public string TypeModifier { get; set; } = string.Empty;
}
