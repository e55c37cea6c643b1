/*
 * Converts a quantity to another unit by handing it to its current unit's ConvertTo when both
 * units are weights or both are volumes.
 */
namespace CropRecordsPCL;

public static class QuantityManager
{
    public static Quantity ConvertToNewUnits(this Quantity quantity, QuantityUnit newQuantityUnit)
    {
        QuantityUnit currentQuantityUnit = quantity.QuantityUnit;
        if (currentQuantityUnit is WeightUnit && newQuantityUnit is WeightUnit)
        {
            return (currentQuantityUnit as WeightUnit).ConvertTo(quantity as Weight, newQuantityUnit as WeightUnit);
        }

        if (currentQuantityUnit is VolumeUnit && newQuantityUnit is VolumeUnit)
        {
            return (currentQuantityUnit as VolumeUnit).ConvertTo(quantity as Volume, newQuantityUnit as VolumeUnit);
        }
        // Mixing weight and volume, or any other unit kind, converts nothing: the result is a copy
        // in the original unit.
        return quantity.Clone();
    }
}
