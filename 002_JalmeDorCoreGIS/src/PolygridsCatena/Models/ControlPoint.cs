/*
 * A sampled point with UTM-style X/Y, three numeric measurements and a landform code, plus a
 * readable dump of its fields.
 */
using System.Text.Json;

namespace JalmeDor.Core.GIS.PolygridsCatena.Models
{
    public class ControlPoint
    {
        public double X { get; set; }
        public double Y { get; set; }
        public double JarShaped { get; set; }
        public double PlantAvailable { get; set; }
        public double DirectPhosphorous { get; set; }
        public string Landform { get; set; }

        /// <summary>
        /// Builds a block framed by dashed lines, one padded label per field, each ending in a tab
        /// and newline; values use the current culture's default number formatting.
        /// </summary>
        public override string ToString()
        {
            return $"\n" +
                   $"----------------------------------\n" +
                   $"X:                {X}\t\n" +
                   $"Y:                {Y}\t\n" +
                   $"JarShaped:        {JarShaped}\t\n" +
                   $"PlantAvailable:   {PlantAvailable}\t\n" +
                   $"DirectPhosphorous:{DirectPhosphorous}\t\n" +
                   $"Landform:         {Landform}\t\n" +
                   $"----------------------------------\n";
        }
    }
}
