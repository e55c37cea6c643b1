/*
 * Holds a centre cell and a Size set to half the constructor's diameter argument by integer
 * division, so 5 gives 2.
 */
using System.Drawing;
using JalmeDor.Core.GIS.Models;

namespace JalmeDor.Core.GIS.SamplePointsCreators
{
    public class SampleRegion : ILocationSize
    {
        public Point Location { get; set; }
        public int Size { get; set; }

        public SampleRegion(Point location, int diameter)
        {
            Location = location;
            Size = diameter / 2;
        }
    }
}
