using ValueOf;

namespace CropRecordsPCL.WaterModel
{
    //Page 4-37 
    public class DepthSubjectToDryingByEvaporation_Ze : ValueOf<double, DepthSubjectToDryingByEvaporation_Ze>
    {
    }
}
