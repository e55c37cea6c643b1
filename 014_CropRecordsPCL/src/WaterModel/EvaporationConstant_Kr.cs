using ValueOf;

namespace CropRecordsPCL.WaterModel
{
    //Page 4-38 
    public class EvaporationConstant_Kr : ValueOf<double, EvaporationConstant_Kr>
    {
    }
}
