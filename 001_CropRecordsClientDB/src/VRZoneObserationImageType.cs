/*
 * One whole-field image, then one image per pair of zones.
 */
namespace CropRecordsClientDB
{
    public enum VRZoneObserationImageType
    {
        Field = 0,
        Zone1_2 = 1,
        Zone3_4 = 2,
        Zone5_6 = 3,
        Zone7_8 = 4,
        Zone9_10 = 5
    }

}
