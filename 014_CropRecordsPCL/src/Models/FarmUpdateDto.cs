namespace CropRecordsPCL.Models;

/// <summary>
/// Used for Dynamics planning
/// </summary>
public class FarmUpdateDto : FarmDto
{
}
