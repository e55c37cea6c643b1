/*
 * Gives each weight unit a fixed factor to every weight unit, and ConvertTo applies it to the
 * Weight's value, which is read as already in the unit ConvertTo is called on. A target without a
 * factor, such as the unknown unit, gets zero, while converting from the unknown unit copies the
 * value unscaled. Every conversion returns a new Weight in the target unit and leaves the input
 * alone.
 */
using CropRecordsPCL.Helper;

namespace CropRecordsPCL;

public class Kilograms : WeightUnit
{

    public Kilograms()
    {
        Metric = true;
        Name = "Kg";
    }

    public override Quantity ConvertTo(Weight weight, WeightUnit newWeightUnit)
    {
        double newValue;
        // 2 kg gives 4.4092452436 lb; tonnes divide by 1000 and tons divide by the
        // kilograms-per-ton constant.
        if (newWeightUnit is Lbs)
            newValue = weight.Value * 2.2046226218;
        else if (newWeightUnit is Ounces)
            newValue = weight.Value * 35.274;
        else if (newWeightUnit is Tons)
            newValue = weight.Value / UnitConversion.KgPerTon;
        else if (newWeightUnit is Tonnes)
            newValue = weight.Value / 1000;
        else if (newWeightUnit is Kilograms)
            newValue = weight.Value;
        else
            newValue = 0;

        return new Weight(newWeightUnit, newValue);
    }

}

public class Lbs : WeightUnit
{

    public Lbs()
    {
        Metric = false;
        Name = "Lb";
    }


    public override Quantity ConvertTo(Weight weight, WeightUnit newWeightUnit)
    {
        double newValue;

        // 3 lb gives 48 oz and 4000 lb gives 2 tons; tonnes and kilograms use shared constants.
        if (newWeightUnit is Lbs)
            newValue = weight.Value;
        else if (newWeightUnit is Ounces)
            newValue = weight.Value * 16;
        else if (newWeightUnit is Tons)
            newValue = weight.Value / 2000;
        else if (newWeightUnit is Tonnes)
            newValue = weight.Value / UnitConversion.LbsPerTonne;
        else if (newWeightUnit is Kilograms)
            newValue = weight.Value * UnitConversion.KilogramsPerPound;
        else
            newValue = 0;

        return new Weight(newWeightUnit, newValue);
    }




}

public class Ounces : WeightUnit
{
    public Ounces()
    {
        Metric = true;
        Name = "oz";
    }


    public override Quantity ConvertTo(Weight weight, WeightUnit newWeightUnit)
    {
        double newValue;
        // 32 oz gives 2 lb, 35.274 oz gives 1 kg and 35274 oz gives 1 tonne.
        if (newWeightUnit is Lbs)
            newValue = weight.Value / 16;
        else if (newWeightUnit is Ounces)
            newValue = weight.Value;
        else if (newWeightUnit is Tons)
            newValue = weight.Value / 32000;
        else if (newWeightUnit is Tonnes)
            newValue = weight.Value / 35274;
        else if (newWeightUnit is Kilograms)
            newValue = weight.Value / 35.274;
        else
            newValue = 0;

        return new Weight(newWeightUnit, newValue);
    }

}

public class Tonnes : WeightUnit
{
    public Tonnes()
    {
        Metric = true;
        Name = "tonnes";
    }


    public override Quantity ConvertTo(Weight weight, WeightUnit newWeightUnit)
    {
        double newValue;
        // 2 tonnes gives 2000 kg, 70548 oz or 2.20462 tons.
        if (newWeightUnit is Lbs)
            newValue = weight.Value * UnitConversion.LbsPerTonne;
        else if (newWeightUnit is Ounces)
            newValue = weight.Value * 35274;
        else if (newWeightUnit is Tons)
            newValue = weight.Value * 1.10231;
        else if (newWeightUnit is Tonnes)
            newValue = weight.Value;
        else if (newWeightUnit is Kilograms)
            newValue = weight.Value * 1000;
        else
            newValue = 0;

        return new Weight(newWeightUnit, newValue);
    }



}
public class Tons : WeightUnit
{

    public Tons()
    {
        Metric = false;
        Name = "tons";
    }

    public override Quantity ConvertTo(Weight weight, WeightUnit newWeightUnit)
    {
        double newValue;
        // 1 ton gives 2000 lb, 32000 oz or 0.907185 tonnes.
        if (newWeightUnit is Lbs)
            newValue = weight.Value * 2000;
        else if (newWeightUnit is Ounces)
            newValue = weight.Value * 32000;
        else if (newWeightUnit is Tons)
            newValue = weight.Value;
        else if (newWeightUnit is Tonnes)
            newValue = weight.Value * 0.907185;
        else if (newWeightUnit is Kilograms)
            newValue = weight.Value * UnitConversion.KgPerTon;
        else
            newValue = 0;

        return new Weight(newWeightUnit, newValue);
    }

}

public class UnknownWeightUnit : WeightUnit
{

    public UnknownWeightUnit()
    {
        Metric = false;
        Name = "Unknown";
    }

    public override Quantity ConvertTo(Weight weight, WeightUnit newWeightUnit)
    {
        // The value is carried into the target unit unchanged, so 5 in the unknown unit becomes 5
        // kg, since no factor is known.
        return new Weight(newWeightUnit, weight.Value);
    }
}
