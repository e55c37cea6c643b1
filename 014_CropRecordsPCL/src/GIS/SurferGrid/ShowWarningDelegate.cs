/*
 * Callback that receives warning text to present and returns nothing.
 */
namespace CropRecordsPCL.GIS.SurferGrid
{
    public delegate void ShowWarningDelegate(string warning);
}
