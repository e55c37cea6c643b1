/*
 * Crop groups for farm seeding rates; All, at zero, is the default.
 */
namespace CropRecordsClientDB.Models.VariableRate
{
    public enum FarmSeedingRateCropType
    {
        All = 0,
        Canola = 1,
        Cereal = 2
    }
}
