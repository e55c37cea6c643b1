/*
 * Holds a Weight and a Volume together; both can be set later, and neither is checked for null.
 */
using CropRecordsPCL;

namespace DalbeZo.Helper
{
    public class WeightOrVolume
    {
        public WeightOrVolume(Weight weight, Volume volume)
        {
            Weight = weight;
            Volume = volume;
        }

        public Weight Weight { get; set; }
        public Volume Volume { get; set; }
    }
}
