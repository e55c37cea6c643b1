/*
 * One callback that receives a new BuildSwatMapForThisField value and returns a bool.
 */
namespace CropRecordsCore.FieldWorkOrder.Adapter
{
    public interface ISwatMapsAdapter_BuildSwatMapForThisField
    {
        bool SetBuildSwatMapForThisFieldChanged(bool value);
    }
}
