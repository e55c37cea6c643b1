using ValueOf;

namespace CropRecordsPCL.WaterModel
{
    //Page 4-39 
    public class AdjustedCropEvapotranspiration_EtcAdj : ValueOf<double, AdjustedCropEvapotranspiration_EtcAdj>
    {
    }
}
