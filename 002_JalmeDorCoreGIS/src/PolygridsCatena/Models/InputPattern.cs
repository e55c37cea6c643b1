/*
 * Landform lists and relationship table read from a JSON file.
 */
using System.Text.Json;

namespace JalmeDor.Core.GIS.PolygridsCatena.Models
{
    public class InputPattern {
        public List<string> KnownLandforms { get; set; }
        public List<string> UnknownLandforms { get; set; }
        public Dictionary<string, Dictionary<string, double>> CatenaRelationships { get; set; }

        /// <summary>
        /// Reads the whole file, then deserializes with default options, so JSON property names
        /// must match these exactly, case included.
        /// </summary>
        public static InputPattern Load(string path) {
            string json = File.ReadAllText(path);
            return JsonSerializer.Deserialize<InputPattern>(json);
        }
    }
}
