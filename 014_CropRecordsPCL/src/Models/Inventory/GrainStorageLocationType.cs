/*
 * Kinds of grain storage location, with Unknown as 0, so a default enum value maps to it.
 */
namespace CropRecordsPCL.Models.Inventory
{
    public enum GrainStorageLocationType
    {
        Unknown = 0,
        Bin = 1,
        Tank = 2,
        Pile = 3,
        Shed = 4,
        MiniBulk = 5,
    }
}
