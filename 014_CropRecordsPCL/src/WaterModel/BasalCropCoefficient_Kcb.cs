using ValueOf;

namespace CropRecordsPCL.WaterModel
{
    //Page 4-39 
    public class BasalCropCoefficient_Kcb : ValueOf<double, BasalCropCoefficient_Kcb>
    {
    }
}
