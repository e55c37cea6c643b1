/*
 * Maps unit text to a unit object by matching a lowercased copy against fixed spellings, so case
 * does not matter.
 */
namespace CropRecordsPCL;

/// <summary>
/// Builder static Factory to create QuantityUnit object based on static string
/// </summary>
public class QuantityUnitFactory
{
    public static QuantityUnit FromString(string unit)
    {
       // A null unit throws here. The Name of each weight and volume unit lowercases to one of
       // these keys, while the unknown units' "Unknown" falls through to the default.
       switch(unit.ToLower())
        {
            case "lbs":
            case "lb":
                return new Lbs();
            case "kgs":
            case "kg":
            case "kilogram2":
            case "kilogram":
                return new Kilograms();
            case "us gal":
            case "gal us":
            case "us gallons":
            case "gallons us":
                return new GallonsUS();
            case "imp gal":
            case "gal imp":
            case "imp gallons":
            case "gallons imp":
                return new GallonsIMP();
            case "tons":
            case "ton":
                return new Tons();
            case "tonnes":
            case "tonne":
                return new Tonnes();
            case "ozs":
            case "oz":
            case "ounces":
            case "oz.":
            case "ounce":
                return new Ounces();
            case "litres":
            case "litre":
            case "l":
                return new Litres();
        }
        // Any other text, including volume spellings that are not listed, becomes an unknown
        // weight unit, so QuantityFactory then builds a Weight.
        return new UnknownWeightUnit();
    }
}
