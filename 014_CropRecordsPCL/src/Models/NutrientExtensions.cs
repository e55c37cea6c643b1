/*
 * Extension helpers for the eleven-nutrient INutrients shape: copying, lookup by name,
 * per-nutrient mapping, summing, area weighting and text formatting. Apart from FromDto and
 * SumNutrients, which change their receiver, every helper returns a new NutrientsDto.
 */
namespace CropRecordsPCL.Models;

public static class NutrientExtensions
{
    /// <summary>
    /// Copies into a new NutrientsDto, which gives callers a detached object they can change
    /// freely.
    /// </summary>
    public static NutrientsDto ToDto(this INutrients nutrients)
    {
        return new NutrientsDto
        {
            N = nutrients.N,
            P = nutrients.P,
            K = nutrients.K,
            S = nutrients.S,
            Ca = nutrients.Ca,
            Mg = nutrients.Mg,
            Zn = nutrients.Zn,
            Cu = nutrients.Cu,
            B = nutrients.B,
            Mn = nutrients.Mn,
            Fe = nutrients.Fe
        };
    }
    /// <summary>
    /// Price is always 0 here, because INutrients carries no price.
    /// </summary>
    public static SolverNutrientsDto ToSolverNutrientDto(this INutrients nutrients)
    {
        return new SolverNutrientsDto
        {
            N = nutrients.N,
            P = nutrients.P,
            K = nutrients.K,
            S = nutrients.S,
            Ca = nutrients.Ca,
            Mg = nutrients.Mg,
            Zn = nutrients.Zn,
            Cu = nutrients.Cu,
            B = nutrients.B,
            Mn = nutrients.Mn,
            Fe = nutrients.Fe,
            Price = 0
        };
    }

    /// <summary>
    /// Overwrites each of the receiver's eleven values in place with the values from source.
    /// </summary>
    public static void FromDto(this INutrients nutrients, INutrients source)
    {
        nutrients.N = source.N;
        nutrients.P = source.P;
        nutrients.K = source.K;
        nutrients.S = source.S;
        nutrients.Ca = source.Ca;
        nutrients.Mg = source.Mg;
        nutrients.Zn = source.Zn;
        nutrients.Cu = source.Cu;
        nutrients.B = source.B;
        nutrients.Mn = source.Mn;
        nutrients.Fe = source.Fe;
    }
    /// <summary>
    /// Names are case-sensitive symbols; anything else, e.g. "n" or "Nitrogen", throws
    /// IndexOutOfRangeException.
    /// </summary>
    public static double GetNutrientValue(this INutrients nutrients, string nutrientName)
    {
        return nutrientName switch
        {
            "N" => nutrients.N,
            "P" => nutrients.P,
            "K" => nutrients.K,
            "S" => nutrients.S,
            "Ca" => nutrients.Ca,
            "Mg" => nutrients.Mg,
            "Zn" => nutrients.Zn,
            "Cu" => nutrients.Cu,
            "B" => nutrients.B,
            "Mn" => nutrients.Mn,
            "Fe" => nutrients.Fe,
            _ => throw new IndexOutOfRangeException("Nutrient name is invalid: " + nutrientName),
        };
    }
    /// <summary>
    /// Applies func to each nutrient and returns a new object; the input is not changed.
    /// </summary>
    public static INutrients ForEachNutrient(this INutrients nutrients, Func<double, double> func)
    {
        return new NutrientsDto
        {
            N = func(nutrients.N),
            P = func(nutrients.P),
            K = func(nutrients.K),
            S = func(nutrients.S),
            Ca = func(nutrients.Ca),
            Mg = func(nutrients.Mg),
            Zn = func(nutrients.Zn),
            Cu = func(nutrients.Cu),
            B = func(nutrients.B),
            Mn = func(nutrients.Mn),
            Fe = func(nutrients.Fe),
        };
    }

    /// <summary>
    /// An empty collection yields all zeros.
    /// </summary>
    public static INutrients GetNutrientsSum(this IEnumerable<INutrients> collection)
    {
        var totalNutrients = new NutrientsDto();

        foreach (var sourceNutrient in collection)
        {
            totalNutrients.N += sourceNutrient.N;
            totalNutrients.P += sourceNutrient.P;
            totalNutrients.K += sourceNutrient.K;
            totalNutrients.S += sourceNutrient.S;
            totalNutrients.Ca += sourceNutrient.Ca;
            totalNutrients.Mg += sourceNutrient.Mg;
            totalNutrients.Zn += sourceNutrient.Zn;
            totalNutrients.Cu += sourceNutrient.Cu;
            totalNutrients.B += sourceNutrient.B;
            totalNutrients.Mn += sourceNutrient.Mn;
            totalNutrients.Fe += sourceNutrient.Fe;
        }

        return totalNutrients;
    }

    /// <summary>
    /// Adds into the receiver itself, so callers that need the original values must copy them first
    /// with ToDto.
    /// </summary>
    public static void SumNutrients(this INutrients nutrients, params INutrients[] collection)
    {
        foreach (var sourceNutrient in collection)
        {
            nutrients.N += sourceNutrient.N;
            nutrients.P += sourceNutrient.P;
            nutrients.K += sourceNutrient.K;
            nutrients.S += sourceNutrient.S;
            nutrients.Ca += sourceNutrient.Ca;
            nutrients.Mg += sourceNutrient.Mg;
            nutrients.Zn += sourceNutrient.Zn;
            nutrients.Cu += sourceNutrient.Cu;
            nutrients.B += sourceNutrient.B;
            nutrients.Mn += sourceNutrient.Mn;
            nutrients.Fe += sourceNutrient.Fe;
        }
    }

    /// <summary>
    /// Divides the area-weighted sum by the total area, e.g. N 100 on 2 ac and N 50 on 6 ac gives
    /// (200 + 300) / 8 = 62.5; a total area of zero yields all zeros instead of dividing.
    /// </summary>
    public static INutrients GetNutrientsAreaWeightedAverage(this IEnumerable<INutrients> collection, double[] zoneAreas)
    {
        var list = collection.ToList();
        var totalArea = zoneAreas.Sum();
        var totalNutrients = list.GetNutrientsAreaWeightedSum(zoneAreas);

        return totalArea != 0.0 ?
            ForEachNutrient(totalNutrients, (n => n / totalArea)).ToDto()
            :
            ForEachNutrient(totalNutrients, (_ => 0.0d)).ToDto();
    }

    /// <summary>
    /// Areas are paired with the items by index; extra areas are ignored, more items than areas
    /// throws, and an empty collection returns zeros.
    /// </summary>
    public static INutrients GetNutrientsAreaWeightedSum(this IEnumerable<INutrients> collection,
        double[] zoneAreas)
    {
        var list = collection.ToList();
        var result = new NutrientsDto();
        if (list.Count == 0) return result;

        if (list.Count > zoneAreas.Length)
            throw new ArgumentException("Collection length must be the same or shorter than the zone areas provided");

        var areaWeightedSumList = new INutrients[list.Count];
        for (var i = 0; i < list.Count; i++)
            areaWeightedSumList[i] = list[i].Multiply(zoneAreas[i]).ToDto();

        result.SumNutrients(areaWeightedSumList.ToArray());
        return result.ToDto();
    }
    public static INutrients Multiply(this INutrients nutrients, double coefficient)
    {
        return nutrients.ForEachNutrient(n => n * coefficient).ToDto();
    }

    /// <summary>
    /// Produces "N-P-K-S" followed by the positive Ca, Mg and micronutrients. Macros round to whole
    /// numbers unless macroDecimalPlaces is given, and micros default to one decimal place. For
    /// example, N 46, Zn 0.5 and everything else 0 gives "46-0-0-0 0.5 Zn"; the Trim removes the
    /// trailing space when nothing positive follows.
    /// </summary>
    public static string ToNutrientString(this INutrients n, int? macroDecimalPlaces = null, int? microDecimalPlaces = null)
    {
        var macroFormat = macroDecimalPlaces is not null ? "F" + macroDecimalPlaces.Value : null;
        var microFormat = "F" + (microDecimalPlaces ?? 1);

        static string FormatMacro(double value, string format) =>
            value == 0 ? "0" : (format is null ? $"{Math.Round(value)}" : TrimTrailingZeros(value.ToString(format)));

        static string FormatMicro(double value, string format) =>
            value == 0 ? "0" : TrimTrailingZeros(value.ToString(format));

        var npk = $"{FormatMacro(n.N, macroFormat)}-{FormatMacro(n.P, macroFormat)}-{FormatMacro(n.K, macroFormat)}-{FormatMacro(n.S, macroFormat)}";

        List<string> secondary = new();
        if (n.Ca > 0) secondary.Add(FormatMacro(n.Ca, macroFormat) + " Ca");
        if (n.Mg > 0) secondary.Add(FormatMacro(n.Mg, macroFormat) + " Mg");
        if (n.Cu > 0) secondary.Add(FormatMicro(n.Cu, microFormat) + " Cu");
        if (n.B > 0) secondary.Add(FormatMicro(n.B, microFormat) + " B");
        if (n.Zn > 0) secondary.Add(FormatMicro(n.Zn, microFormat) + " Zn");
        if (n.Mn > 0) secondary.Add(FormatMicro(n.Mn, microFormat) + " Mn");
        if (n.Fe > 0) secondary.Add(FormatMicro(n.Fe, microFormat) + " Fe");

        return (npk + " " + string.Join(", ", secondary)).Trim();
    }

    /// <summary>
    /// Trims only when there is a '.', so "1.50" becomes "1.5" and "2.00" becomes "2", while "100"
    /// stays unchanged.
    /// </summary>
    private static string TrimTrailingZeros(string s) =>
        !s.Contains('.') ? s : s.TrimEnd('0').TrimEnd('.');
}
