/*
 * Empty options object that tile nodes pass unchanged to Quad.Initialize.
 */
namespace CropRecordsPCL.TD
{
    public class TileTreeOptions
    {
    }
}
