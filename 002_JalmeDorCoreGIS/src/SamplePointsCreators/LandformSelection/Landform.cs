/*
 * Plain record pairing a landform identifier with elevation, profile and plan values.
 */
namespace JalmeDor.Core.GIS.SamplePointsCreators.LandformSelection {
    public class Landform {
        public string Id { get; set; }
        public float Elevation { get; set; }
        public float Profile { get; set; }
        public float Plan { get; set; }
    }
}
