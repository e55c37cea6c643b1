/*
 * Holds the lowercase string keys of three optional farm services as static readonly fields, not
 * compile-time constants.
 */
namespace CropRecordsPCL.Models.AdditionalFarmServices;

public static class AdditionalFarmServiceNames
{
    public static readonly string ElnoRex = "elnorex";
    public static readonly string Ypp = "ypp";
    public static readonly string SwatSubscription = "swatsubscription";
    
}
