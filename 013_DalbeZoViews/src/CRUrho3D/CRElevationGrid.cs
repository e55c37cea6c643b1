/*
 * Holds a path together with a UTM zone number and a hemisphere flag, all set by the constructor
 * and left writable afterwards.
 */
namespace DalbeZo.Views.CRUrho3D
{
    public class CRElevationGrid
    {
        public CRElevationGrid(string path, int farmUtmZone, bool farmIsNorthernHemisphere)
        {
            Path = path;
            FarmUtmZone = farmUtmZone;
            FarmIsNorthernHemisphere = farmIsNorthernHemisphere;
        }

        public string Path { get; set; }


        public int FarmUtmZone { get; set; }

        public bool FarmIsNorthernHemisphere { get; set; }
    }
}
