/*
 * Carries a success flag, false by default, and a list of error messages.
 */
namespace CropRecordsPCL.GIS.SurferGrid;

public class SetERSIgridBytesResult
{
    public bool Success = false;
    public List<string> Errors = new();
}
