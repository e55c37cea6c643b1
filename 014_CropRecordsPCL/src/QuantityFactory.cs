/*
 * Builds a Weight or a Volume from a number and a unit, choosing by the unit's runtime type; a
 * unit of any other kind yields null.
 */
namespace CropRecordsPCL;

public class QuantityFactory
{
    public static Quantity CreateQuantity(double quantity, string unit)
    {
        // Unrecognized strings map to UnknownWeightUnit, so for them this overload yields a
        // Weight.
        return CreateQuantity(quantity, QuantityUnitFactory.FromString(unit));
    }

    public static Quantity CreateQuantity(double quantity, QuantityUnit unit)
    {
        var weight = unit as WeightUnit;
        if (weight != null)
        {
            return new Weight(weight, quantity);
        }

        var volume = unit as VolumeUnit;
        if (volume != null)
        {
            return new Volume(volume, quantity);
        }
        return null;
    }
}
