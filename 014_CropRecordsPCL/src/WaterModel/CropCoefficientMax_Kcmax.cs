using ValueOf;

namespace CropRecordsPCL.WaterModel
{
    //Page 4-39 
    public class CropCoefficientMax_Kcmax : ValueOf<double, CropCoefficientMax_Kcmax>
    {
    }
}
