/*
 * Which farms a sync-all covers: all, those synched before, or picked ones.
 */
namespace CropRecordsClientDB
{
    public enum SyncAllMode
    {
        AllFarms = 0,
        AllFarmsPreviouslySynched = 1,
        PickFarms = 2
    }
}
