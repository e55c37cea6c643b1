/*
 * Base for static grid types. It sets DynamicGrid to false before any derived constructor body
 * runs.
 */
namespace CropRecordsPCL.WaterModel;

public abstract class HydrologyGridType_Static : HydrologyGridType
{
    public HydrologyGridType_Static()
    {
        DynamicGrid = false;
    }
}
