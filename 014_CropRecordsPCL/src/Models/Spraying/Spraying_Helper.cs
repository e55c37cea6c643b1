/*
 * Converts between an application rate and the total product needed for a given area.
 * GetTotalProduct goes from rate to total, and GetActualRate goes from total back to rate. Both
 * choose a branch by exact, case-sensitive comparison of the unit string. An unrecognised unit
 * leaves the result at its defaults of 0 and an empty unit. Neither method keeps state, so they
 * can be called in any order.
 */
namespace CropRecordsPCL.Models.Spraying;

public static class Spraying_Helper
{
    /// <summary>
    /// Handles three kinds of unit. Acres-per-package units divide Acres by Rate: 160 acres at 40
    /// "acres / case" gives 4 cases. Per-acre units multiply Rate by Acres: 250 "mL/ac" over 80
    /// acres gives 20000 mL. Plain quantity units pass Rate through as the total.
    /// </summary>
    public static RateTotal GetTotalProduct(double Rate, string RateUnit, double Acres)
    {
        RateTotal rt = new RateTotal();

        switch (RateUnit)
        {
            // Matching is exact, so each spacing variant is listed separately; a spelling not
            // listed, such as "Acres/Case", matches no case.
            case "ac/case":
            case "acres/case":
            case "acres / case":

                // Rate is the divisor, so it must be positive; a zero or negative rate leaves the
                // total at 0 with an empty unit instead of dividing.
                if (Rate > 0)
                {
                    rt.TotalQuantityUnit = "cases";
                    rt.TotalQuantityOfProduct = Acres / Rate;
                }

                break;
            case "ac/jug":
            case "acres/jug":
            case "acres / jug":

                if (Rate > 0)
                {
                    rt.TotalQuantityOfProduct = Acres / Rate;
                    rt.TotalQuantityUnit = "jugs";
                }

                break;
            case "ac/bag":
            case "acres/bag":
            case "acres / bag":
            case "ac / bag":
            case "acres /bag":
            case "acres/ bag":

                if (Rate > 0)
                {
                    rt.TotalQuantityUnit = "bags";
                    rt.TotalQuantityOfProduct = Acres / Rate;
                }

                break;
            // Kept apart from plain bags so the 117g size carries into the total unit.
            case "ac / 117g bag":
            case "acres / 117g bag":
            case "acres/117g bag":

                if (Rate > 0)
                {
                    rt.TotalQuantityOfProduct = Acres / Rate;
                    rt.TotalQuantityUnit = "117g bags";
                }

                break;

            case "acres/bottle":
            case "acres / bottle":

                if (Rate > 0)
                {
                    rt.TotalQuantityOfProduct = Acres / Rate;
                    rt.TotalQuantityUnit = "bottles";
                }

                break;
            case "acres / box":
                if (Rate > 0)
                {
                    rt.TotalQuantityOfProduct = Acres / Rate;
                    rt.TotalQuantityUnit = "boxes";
                }

                break;
            case "acres / container":

                if (Rate > 0)
                {
                    rt.TotalQuantityOfProduct = Acres / Rate;
                    rt.TotalQuantityUnit = "containers";
                }

                break;

            case "acres / package":

                if (Rate > 0)
                {
                    rt.TotalQuantityOfProduct = Acres / Rate;
                    rt.TotalQuantityUnit = "packages";
                }

                break;

            case "acres/pouch":
            case "acres / pouch":

                if (Rate > 0)
                {
                    rt.TotalQuantityOfProduct = Acres / Rate;
                    rt.TotalQuantityUnit = "pouches";
                }

                break;

            case "grams / acre":

                // For per-acre units Acres must be positive; zero or negative acres leave the
                // result at 0 with no unit, whatever the rate.
                if (Acres > 0)
                {
                    rt.TotalQuantityOfProduct = Rate * Acres;
                    rt.TotalQuantityUnit = "grams";
                }

                break;
            case "kg/ac":

                if (Acres > 0)
                {
                    rt.TotalQuantityOfProduct = Rate * Acres;
                    rt.TotalQuantityUnit = "kg";

                }

                break;
            case "L/ac":

                if (Acres > 0)
                {
                    rt.TotalQuantityOfProduct = Rate * Acres;
                    rt.TotalQuantityUnit = "L";
                }

                break;
            case "lbs/ac":
            case "lbs / ac":
            case "lbs/acre":
            case "lbs / acre":
            case "lb/acre":
            case "lb/ac":

                if (Acres > 0)
                {
                    rt.TotalQuantityOfProduct = Rate * Acres;
                    rt.TotalQuantityUnit = "lbs";
                }

                break;
            case "litre / acre":
            case "litres/acre":
            case "litres / acre":
            case "litres / Acre":


                if (Acres > 0)
                {
                    rt.TotalQuantityOfProduct = Rate * Acres;
                    rt.TotalQuantityUnit = "litres";
                }

                break;

            case "ml/acre":
            case "ml / ac":
            case "mL / ac":
            case "ml /ac":
            case "mL /ac":
            case "ml/ ac":
            case "mL/ ac":
            case "mL / acre":
            case "ml / acre":
            case "mL/ acre":
            case "mL /acre":
            case "ml/ acre":
            case "ml /acre":
            case "ml/ac":
            case "mL/ac":

                if (Acres > 0)
                {
                    rt.TotalQuantityOfProduct = Rate * Acres;
                    rt.TotalQuantityUnit = "mL";
                }

                break;
            // These units already name a total, so Acres is ignored and no sign check is made: a
            // rate of 12 "L" gives 12 litres.
            case "litres":
            case "L":
                rt.TotalQuantityOfProduct = Rate;
                rt.TotalQuantityUnit = "litres";
                break;
            case "jugs":
            case "jug":
                rt.TotalQuantityOfProduct = Rate;
                rt.TotalQuantityUnit = "jugs";
                break;

            // The unit comes back as "Pouches" with a capital letter, and string comparisons on it
            // must use that exact spelling.
            case "pouches":
                rt.TotalQuantityOfProduct = Rate;
                rt.TotalQuantityUnit = "Pouches";
                break;
        }

        // Applied after every branch, including when no branch set a value: 160 acres at 3 acres
        // per case gives 53.3333 cases, with midpoints rounded away from zero.
        rt.TotalQuantityOfProduct = Math.Round(rt.TotalQuantityOfProduct, 4, MidpointRounding.AwayFromZero);

        return rt;
    }

    /// <summary>
    /// Takes the total unit strings that GetTotalProduct produces. Package units compute Acres /
    /// TotalQuantity, while mass and volume units compute TotalQuantity / Acres. Inputs are not
    /// checked, so a zero divisor gives Infinity or NaN under double arithmetic instead of
    /// throwing, and the result is not rounded.
    /// </summary>
    public static StandardRateStub GetActualRate(double TotalQuantity, string TotalUnit, double Acres)
    {
        StandardRateStub srs = new StandardRateStub();

        switch (TotalUnit)
        {
            case "cases":

                srs.Rate = Acres / TotalQuantity;
                srs.RateUnit = "acres/case";

                // Below one acre per package the rate is flipped to packages per acre: 10 acres
                // with 40 cases gives 0.25, which becomes 4 "cases/acre". Values of 1 or more stay
                // as acres per case, and zero, negative or infinite values are not flipped.
                if (srs.Rate < 1 && srs.Rate > 0)
                {
                    srs.Rate = 1 / srs.Rate;
                    srs.RateUnit = "cases/acre";
                }

                break;

            case "jugs":

                srs.Rate = Acres / TotalQuantity;
                srs.RateUnit = "acres/jug";

                if (srs.Rate < 1 && srs.Rate > 0)
                {
                    srs.Rate = 1 / srs.Rate;
                    srs.RateUnit = "jugs/acre";
                }

                break;

            // Unlike the other package units, this rate is never flipped, so small areas give
            // values below 1, such as 0.5 acres per 117g bag.
            case "117g bags":

                srs.Rate = Acres / TotalQuantity;
                srs.RateUnit = "acres/117g bag";

                break;

            case "bottles":

                srs.Rate = Acres / TotalQuantity;
                srs.RateUnit = "acres/bottle";

                if (srs.Rate < 1 && srs.Rate > 0)
                {
                    srs.Rate = 1 / srs.Rate;
                    srs.RateUnit = "bottles/acre";
                }

                break;

            // Singular and plural "box", "container" and "package" are matched here, so the plural
            // totals GetTotalProduct produces round-trip.
            case "box":
            case "boxes":
                srs.Rate = Acres / TotalQuantity;
                srs.RateUnit = "acres/box";

                if (srs.Rate < 1 && srs.Rate > 0)
                {
                    srs.Rate = 1 / srs.Rate;
                    srs.RateUnit = "boxes/acre";
                }

                break;

            case "container":
            case "containers":

                srs.Rate = Acres / TotalQuantity;
                srs.RateUnit = "acres/container";

                if (srs.Rate < 1 && srs.Rate > 0)
                {
                    srs.Rate = 1 / srs.Rate;
                    srs.RateUnit = "containers/acre";
                }

                break;

            case "package":
            case "packages":

                srs.Rate = Acres / TotalQuantity;
                srs.RateUnit = "acres/package";

                if (srs.Rate < 1 && srs.Rate > 0)
                {
                    srs.Rate = 1 / srs.Rate;
                    srs.RateUnit = "packages/acre";
                }

                break;

            case "pouches":

                srs.Rate = Acres / TotalQuantity;
                srs.RateUnit = "acres/pouch";

                if (srs.Rate < 1 && srs.Rate > 0)
                {
                    srs.Rate = 1 / srs.Rate;
                    srs.RateUnit = "pouches/acre";
                }

                break;

            // Grams are handled like a package unit here, as acres per gram flipped below 1: 500
            // grams over 100 acres gives 0.2, which becomes 5 "grams/acre".
            case "grams":

                srs.Rate = Acres / TotalQuantity;
                srs.RateUnit = "acres/gram";

                if (srs.Rate < 1 && srs.Rate > 0)
                {
                    srs.Rate = 1 / srs.Rate;
                    srs.RateUnit = "grams/acre";
                }

                break;

            // Litres and L both divide total by acres but keep their own rate-unit spelling: 40
            // litres over 20 acres gives 2 "litres / Acre", while 40 L gives 2 "L/ac".
            case "litres":

                srs.Rate = TotalQuantity / Acres;
                srs.RateUnit = "litres / Acre";

                break;

            case "L":

                srs.Rate = TotalQuantity / Acres;
                srs.RateUnit = "L/ac";

                break;

            // Kg totals from GetTotalProduct come back as kilograms per acre.
            case "kg":

                srs.Rate = TotalQuantity / Acres;
                srs.RateUnit = "kg/ac";

                break;

            case "mL":

                srs.Rate = TotalQuantity / Acres;
                srs.RateUnit = "mL/ac";

                break;

            // Singular "lb" is accepted as well, and both spellings return the rate as "lbs/ac".
            case "lb":
            case "lbs":

                srs.Rate = TotalQuantity / Acres;
                srs.RateUnit = "lbs/ac";

                break;
        }

        return srs;
    }
}
