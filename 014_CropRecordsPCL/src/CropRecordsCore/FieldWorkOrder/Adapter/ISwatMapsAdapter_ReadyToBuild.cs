/*
 * One callback that receives the new ready-to-build value and returns a bool.
 */
namespace CropRecordsCore.FieldWorkOrder.Adapter
{
    public interface ISwatMapsAdapter_ReadyToBuild
    {
        bool ReadyToBuildSwatMapChanged(bool newValue);
    }
}
