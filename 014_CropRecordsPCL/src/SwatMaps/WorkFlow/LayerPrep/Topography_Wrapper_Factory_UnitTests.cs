/*
 * Returns a new LandMapR-backed wrapper on each call, so callers never share LandMapR options or
 * an instance.
 */
using CropRecordsPCL.LandMapRLibrary;

namespace CropRecordsPCL.SwatMaps.WorkFlow.LayerPrep
{
    public class Topography_Wrapper_Factory_UnitTests : TopographyModeller_Wrapper_Factory
    {
        public override TopographyModeller_Wrapper GetTopographyModellerWrapper()
        {
            return new TopographyModeller_Wrapper_UnitTests();
        }
    }
}
