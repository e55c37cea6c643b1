/*
 * Grid extent and spacing with derived cell counts per axis.
 */
#nullable disable
namespace JalmeDor.Core.GIS.PolygridsCatena.Models
{
    public class GridDimensions
    {
        public double MinEasting { get; set; }
        public double MaxEasting { get; set; }
        public double MinNorthing { get; set; }
        public double MaxNorthing { get; set; }
        public double Spacing { get; set; }
        /// <summary>
        /// Ceiling of span over spacing, with no extra node: span 95, spacing 10 gives ceil(9.5) =
        /// 10.
        /// </summary>
        public int SizeX => (int)System.Math.Ceiling((MaxEasting - MinEasting) / Spacing);
        public int SizeY => (int)System.Math.Ceiling((MaxNorthing - MinNorthing) / Spacing);
    }
}
