/*
 * Plain data holder linking a land location to a UUID, a nearby location and a point count.
 */
namespace DalbeZo.Views.SWATMaps.SWATMapsWorkFlow
{
    public class LandLocationToUUID
    {
        public string LandLocation;
        public string UUID;
        public string NearbyLocation;
        public int numPointsInField;

    }
}
