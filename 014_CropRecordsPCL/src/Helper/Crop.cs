/*
 * Defines the crop categories that key the root distribution table; UNKNOWN has no row there.
 */
namespace CropRecordsPCL.Helper;

public class Crop
{
    public Crop()
    {
    }
    public enum CropTypes
    {
        UNKNOWN, Wheat, Maize, Oat, Barley, Cereals, Pea, Chickpea, Lentil, Pulse_crops, Soybean, Canola, Oilseed_crops, Alfalfa, Fescue, All_crops
    }
}
