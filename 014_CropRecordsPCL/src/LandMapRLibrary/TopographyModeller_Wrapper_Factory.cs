/*
 * Abstract factory that hands out a TopographyModeller_Wrapper implementation.
 */
namespace CropRecordsPCL.LandMapRLibrary
{
    public abstract class TopographyModeller_Wrapper_Factory
    {
        public abstract TopographyModeller_Wrapper GetTopographyModellerWrapper();
    }
}
