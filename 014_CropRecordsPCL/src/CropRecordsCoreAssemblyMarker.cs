/*
 * Empty type passed as the generic argument that points the attribute scan at this assembly.
 */
namespace CropRecordsPCL
{
    public class CropRecordsCoreAssemblyMarker
    {
    }
}
