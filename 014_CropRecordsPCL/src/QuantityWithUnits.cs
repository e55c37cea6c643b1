/*
 * Carries an amount with a unit name and a density in pounds per imperial gallon. It converts the
 * amount among mass units (lb, kg, tonne, ton) and volume units (gal IMP, gal US, L). Mass
 * converts to volume and back only through pounds and LbsPerImperialGallon, so the density travels
 * with every converted copy. ConvertUnits picks the converter for the target unit, each converter
 * switches on the source unit, and the + and * operators convert before they add or price. Unit
 * names are matched exactly, apart from "kg"/"Kg" and the lower-casing in convertToTons.
 */
using System.Globalization;
using CropRecordsPCL.Helper;

namespace CropRecordsPCL;

public class QuantityWithUnits
{
    public double Quantity;

    public string Unit = "lb";

    /// <summary>
    /// The density every mass-to-volume conversion needs. At 0, volumes convert to 0 in mass units,
    /// and masses divided by it come out infinite or NaN.
    /// </summary>
    public double LbsPerImperialGallon = 0;

    /// <summary>
    /// Invariant culture keeps a point as the decimal mark in any locale: 2.5 lb prints as "2.5
    /// lb".
    /// </summary>
    public override string ToString()
    {
        return Quantity.ToString(CultureInfo.InvariantCulture) + " " + Unit;
    }

    /// <summary>
    /// The sum keeps quantity1's unit, and its density is the pound-weighted blend of both. For
    /// example, 10 gal IMP at 10 lb/gal plus 5 gal IMP at 12 lb/gal gives 15 gal IMP, with 160 lb
    /// over 15 gal, so about 10.67 lb/gal.
    /// </summary>
    public static QuantityWithUnits operator +(QuantityWithUnits quantity1, QuantityWithUnits quantity2)
    {
        var quantity = new QuantityWithUnits();
        quantity.Quantity = quantity1.Quantity;
        quantity.Unit = quantity1.Unit;
        double lbs;
        double galIMP;
        if (quantity1.Unit == quantity2.Unit)
        {
            // CREATE NEW QUANTITY WITH UNIT 1
            // ADD QUANTITY 2 
            quantity.Quantity += quantity2.Quantity;
        }
        else
        {
            // ADD QUANTITY 2 TO QUANTITY 1
            var newQuantity = ConvertUnits(quantity2, quantity.Unit);
            quantity.Quantity += newQuantity.Quantity;
        }
        // convert everything to lbs
        lbs = ConvertUnits(quantity1, "lb").Quantity + ConvertUnits(quantity2, "lb").Quantity;
        galIMP = ConvertUnits(quantity1, "gal IMP").Quantity + ConvertUnits(quantity2, "gal IMP").Quantity;
        // average
        if (galIMP != 0) //  in IMP gallons is well defined
        {
            quantity.LbsPerImperialGallon = lbs / galIMP;
        }
        else
        {
            quantity.LbsPerImperialGallon = 0;
        }

        return quantity;
    }

    /// <summary>
    /// A matching unit still returns a new object carrying the same values. A target unit not
    /// listed falls through to a default quantity of 0 lb.
    /// </summary>
    public static QuantityWithUnits ConvertUnits(QuantityWithUnits quantity1, string newUnit)
    {
        if (quantity1.Unit == newUnit)
        {
            return new QuantityWithUnits()
            {
                Quantity = quantity1.Quantity,
                Unit = quantity1.Unit,
                LbsPerImperialGallon = quantity1.LbsPerImperialGallon
            };
        }

        switch (newUnit)
        {
            case "lb":
                return convertToLbs(quantity1);
            case "kg":
            case "Kg":
                return convertToKgs(quantity1);
            case "tonne":
                return convertToTonnes(quantity1);
            case "gal IMP":
                return convertToGalIMP(quantity1);
            case "gal US":
                return convertToGalUS(quantity1);
            case "L":
                return convertToLitres(quantity1);
            case "ton":
                return convertToTons(quantity1);
        }
        return new QuantityWithUnits();
    }

    /// <summary>
    /// A source unit not listed, including any casing other than kg/Kg, leaves the amount at 0.
    /// Volumes go to imperial gallons and are then multiplied by the density: 3 gal US at 10 lb/gal
    /// is 3 × 0.832674 × 10 ≈ 24.98 lb.
    /// </summary>
    private static QuantityWithUnits convertToLbs(QuantityWithUnits quantity1)
    {
        var quantity = new QuantityWithUnits()
        {
            Unit = "lb",
            LbsPerImperialGallon = quantity1.LbsPerImperialGallon
        };
        switch (quantity1.Unit)
        {
            case "kg":
            case "Kg":
                quantity.Quantity = quantity1.Quantity * UnitConversion.LbsPerKg;
                break;
            case "tonne":
                quantity.Quantity = quantity1.Quantity * UnitConversion.LbsPerTonne;
                break;
            case "ton":
                quantity.Quantity = quantity1.Quantity * UnitConversion.LbsPerTon;
                break;
            case "gal IMP":
                quantity.Quantity = quantity1.Quantity * quantity1.LbsPerImperialGallon;
                break;
            case "gal US":
                quantity.Quantity = quantity1.Quantity * 0.832674 * quantity1.LbsPerImperialGallon;
                break;
            case "L":
                // Litres are divided by L_PER_IMP_GAL to get imperial gallons before the density
                // applies.
                quantity.Quantity = quantity1.Quantity / UnitConversion.L_PER_IMP_GAL * quantity1.LbsPerImperialGallon;
                break;
        }
        return quantity;
    }

    private static QuantityWithUnits convertToKgs(QuantityWithUnits quantity1)
    {
        var quantity = new QuantityWithUnits()
        {
            Unit = "kg",
            LbsPerImperialGallon = quantity1.LbsPerImperialGallon
        };

        switch (quantity1.Unit)
        {
            case "kg":
            case "Kg":
                quantity.Quantity = quantity1.Quantity;
                break;
            case "lb":
                quantity.Quantity = quantity1.Quantity / UnitConversion.LbsPerKg;
                break;
            case "tonne":
                quantity.Quantity = quantity1.Quantity * UnitConversion.KgPerTonne;
                break;
            case "ton":
                quantity.Quantity = quantity1.Quantity * UnitConversion.KgPerTon;
                break;
            case "gal IMP":
                // Volumes reach kilograms through pounds: the density gives pounds, which are then
                // divided by LbsPerKg.
                quantity.Quantity = quantity1.Quantity * quantity1.LbsPerImperialGallon / UnitConversion.LbsPerKg;
                break;
            case "gal US":
                quantity.Quantity = quantity1.Quantity * 0.832674 * quantity1.LbsPerImperialGallon / UnitConversion.LbsPerKg;
                break;
            case "L":
                quantity.Quantity = quantity1.Quantity / UnitConversion.L_PER_IMP_GAL * quantity1.LbsPerImperialGallon / UnitConversion.LbsPerKg;
                break;
        }
        return quantity;
    }

    private static QuantityWithUnits convertToTonnes(QuantityWithUnits quantity1)
    {
        var quantity = new QuantityWithUnits()
        {
            Unit = "tonne",
            LbsPerImperialGallon = quantity1.LbsPerImperialGallon
        };

        switch (quantity1.Unit)
        {
            case "kg":
            case "Kg":
                quantity.Quantity = quantity1.Quantity / UnitConversion.KgPerTonne;
                break;
            case "lb":
                quantity.Quantity = quantity1.Quantity / UnitConversion.LbsPerTonne;
                break;
            case "ton":
                // Tons go to tonnes through pounds: multiplied by LbsPerTon, then divided by
                // LbsPerTonne.
                quantity.Quantity = quantity1.Quantity * UnitConversion.LbsPerTon / UnitConversion.LbsPerTonne;
                break;
            case "gal IMP":
                quantity.Quantity = quantity1.Quantity * quantity1.LbsPerImperialGallon / UnitConversion.LbsPerTonne;
                break;
            case "gal US":
                quantity.Quantity = quantity1.Quantity * 0.832674 * quantity1.LbsPerImperialGallon / UnitConversion.LbsPerTonne;
                break;
            case "L":
                quantity.Quantity = quantity1.Quantity / UnitConversion.L_PER_IMP_GAL * quantity1.LbsPerImperialGallon / UnitConversion.LbsPerTonne;
                break;
        }
        return quantity;
    }

    /// <summary>
    /// Masses become pounds and are divided by the density: 100 lb at 10 lb/gal is 10 gal IMP.
    /// </summary>
    private static QuantityWithUnits convertToGalIMP(QuantityWithUnits quantity1)
    {
        var quantity = new QuantityWithUnits()
        {
            Unit = "gal IMP",
            LbsPerImperialGallon = quantity1.LbsPerImperialGallon
        };

        switch (quantity1.Unit)
        {
            case "kg":
            case "Kg":
                quantity.Quantity = quantity1.Quantity * UnitConversion.LbsPerKg / quantity.LbsPerImperialGallon;
                break;
            case "lb":
                quantity.Quantity = quantity1.Quantity / quantity.LbsPerImperialGallon;
                break;
            case "tonne":
                quantity.Quantity = quantity1.Quantity * UnitConversion.LbsPerTonne / quantity.LbsPerImperialGallon;
                break;
            case "ton":
                quantity.Quantity = quantity1.Quantity * UnitConversion.LbsPerTon / quantity.LbsPerImperialGallon;
                break;
            case "gal US":
                // The volume-to-volume cases need no density.
                quantity.Quantity = quantity1.Quantity * 0.832674;
                break;
            case "gal IMP":
                quantity.Quantity = quantity1.Quantity;
                break;
            case "L":
                quantity.Quantity = quantity1.Quantity / UnitConversion.L_PER_IMP_GAL;
                break;
        }
        return quantity;
    }

    /// <summary>
    /// Masses are taken to imperial gallons as above and then divided by 0.832674: 100 lb at 10
    /// lb/gal is 10 gal IMP, about 12.01 gal US.
    /// </summary>
    private static QuantityWithUnits convertToGalUS(QuantityWithUnits quantity1)
    {
        var quantity = new QuantityWithUnits()
        {
            Unit = "gal US",
            LbsPerImperialGallon = quantity1.LbsPerImperialGallon
        };


        switch (quantity1.Unit)
        {
            case "kg":
            case "Kg":
                quantity.Quantity = (quantity1.Quantity * UnitConversion.LbsPerKg / quantity.LbsPerImperialGallon) / 0.832674;
                break;
            case "lb":
                quantity.Quantity = (quantity1.Quantity / quantity.LbsPerImperialGallon) / 0.832674;
                break;
            case "tonne":
                quantity.Quantity = (quantity1.Quantity * UnitConversion.LbsPerTonne / quantity.LbsPerImperialGallon) / 0.832674;
                break;
            case "ton":
                quantity.Quantity = (quantity1.Quantity * UnitConversion.LbsPerTon / quantity.LbsPerImperialGallon) / UnitConversion.ImperialGallonsPerUSGallon;
                break;
            case "gal IMP":
                quantity.Quantity = quantity1.Quantity / 0.832674;
                break;
            case "L":
                // Litres are divided straight by LPerGalUs rather than going through imperial
                // gallons.
                quantity.Quantity = quantity1.Quantity / UnitConversion.LPerGalUs;
                break;
        }
        return quantity;
    }

    private static QuantityWithUnits convertToTons(QuantityWithUnits quantity1)
    {
        var quantity = new QuantityWithUnits()
        {
            Unit = "ton",
            LbsPerImperialGallon = quantity1.LbsPerImperialGallon
        };

        // Only here is the source unit lower-cased, so "KG", "Gal Imp" or "l" all match; the other
        // converters need the exact spelling.
        switch (quantity1.Unit.ToLower())
        {
            case "kg":
                quantity.Quantity = quantity1.Quantity / UnitConversion.KgPerTon;
                break;
            case "lb":
                quantity.Quantity = quantity1.Quantity / UnitConversion.LbsPerTon;
                break;
            case "tonne":
                quantity.Quantity = quantity1.Quantity * UnitConversion.LbsPerTonne / UnitConversion.LbsPerTon;
                break;
            case "gal imp":
                // Volumes use the density copied into the result, which equals quantity1's.
                quantity.Quantity = quantity1.Quantity * quantity.LbsPerImperialGallon / UnitConversion.LbsPerTon;
                break;
            case "gal us":
                // US gallons are multiplied by ImperialGallonsPerUSGallon to reach imperial
                // gallons before the density gives pounds.
                quantity.Quantity = quantity1.Quantity * UnitConversion.ImperialGallonsPerUSGallon * quantity.LbsPerImperialGallon / UnitConversion.LbsPerTon;
                break;
            case "l":
                quantity.Quantity = quantity1.Quantity / UnitConversion.L_PER_IMP_GAL * quantity.LbsPerImperialGallon / UnitConversion.LbsPerTon;
                break;
        }

        return quantity;
    }

    private static QuantityWithUnits convertToLitres(QuantityWithUnits quantity1)
    {
        var quantity = new QuantityWithUnits()
        {
            Unit = "L",
            LbsPerImperialGallon = quantity1.LbsPerImperialGallon
        };

        // Reuses convertToGalIMP, so every source unit it knows converts to litres by multiplying
        // by L_PER_IMP_GAL, and an unknown unit gives 0.
        quantity.Quantity = convertToGalIMP(quantity1).Quantity * UnitConversion.L_PER_IMP_GAL;
        return quantity;
    }

    /// <summary>
    /// Converts the quantity into the price's UnitPer before multiplying: 500 kg at 0.4 per kg
    /// gives 200. An unrecognised UnitPer that differs from the quantity's unit converts to 0, so
    /// the price comes out 0.
    /// </summary>
    public static double operator *(QuantityWithUnits quantity1, PricePerQuantity pricePerQuantity)
    {
        var rtn = QuantityWithUnits.ConvertUnits(quantity1, pricePerQuantity.UnitPer);
        return rtn.Quantity * pricePerQuantity.Price;
    }
}

public static class QuantityWithUnits_Manager
{
    /// <summary>
    /// Extension form of ConvertUnits, so callers can write quantity.ConvertTo("kg").
    /// </summary>
    public static QuantityWithUnits ConvertTo(this QuantityWithUnits quantityWithUnits, string newUnit)
    {
        return QuantityWithUnits.ConvertUnits(quantityWithUnits, newUnit);
    }
}
