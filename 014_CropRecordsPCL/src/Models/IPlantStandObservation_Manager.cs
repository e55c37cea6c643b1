/*
 * Picks the plant-stand unit to display and turns comma-separated plant counts from a measured row
 * segment into plants per requested area. The unit lookup falls back from the first variety's
 * crop, to the company default, to plants per square foot. For counts, the code validates inputs,
 * averages the counts, converts length and spacing to inches, computes plants per square foot,
 * then converts to the requested unit. Any failed check returns 0.
 */
using CropRecordsPCL.Helper;

namespace CropRecordsPCL.Models;

public static class IPlantStandObservation_Manager
{
    public const string PlantsPerSquareFoot = "plants/ft2";
    public const string PlantsPerAcre = "plants/acre";
    public const string PlantsPerSquareMeter = "plants/m2";
    public const string PlantsPerHectare = "plants/hectare";
    public const string Centimeters = "centimeters";
    public const string Inches = "inches";
    
    public static string GetPlantStandUnit(ICropPlanting cropPlanting, ICompany company)
    {
        string plantStandUnit;
        var cropPlantings = cropPlanting.IVarieties();
        // Only the first variety's crop is consulted. With no varieties, or no crop on that
        // variety, the company default is used.
        if (cropPlantings.Count > 0 && cropPlantings[0].ICropVariety != null && cropPlantings[0].ICropVariety!.ICrop != null)
        {
            plantStandUnit = GetPlantStandUnit(cropPlantings[0].ICropVariety!.ICrop!, company);
        }
        else
        {
            plantStandUnit = GetPlantStandUnit(company);
        }
        return plantStandUnit;
    }

    public static string GetPlantStandUnit(ICrop crop, ICompany company)
    {
        var plantStandUnit = crop.PlantStandUnit;
        if (string.IsNullOrWhiteSpace(plantStandUnit))
        {
            plantStandUnit = GetPlantStandUnit(company);
        }

        return plantStandUnit;
    }
    
    public static string GetPlantStandUnit(ICompany company)
    {
        var plantStandUnit = company.DefaultPlantStandUnit;
        if (string.IsNullOrWhiteSpace(plantStandUnit))
        {   
            plantStandUnit = PlantsPerSquareFoot;
        }
        return plantStandUnit;
    }

    public static double GetAveragePlantsPerArea(string plantCounts, string areaUnit, string countLengthUnit, string rowSpacingUnit, double countLengthValue, double rowSpacingValue)
    {
        // Starts at zero, so zero dimensions, an invalid count list or a non-positive average all
        // return 0.
        UnitsPerArea count = new(0, new AreaUOMUnknown());

        if (IsValidDimensions(countLengthValue, rowSpacingValue) && IsPlantCountValid(plantCounts))
        {
            double average = CalculateAveragePlantCount(plantCounts);
            if (average > 0)
            {
                count = CalcUnitsPerSqft(average, 
                    ConvertToInches(countLengthValue, countLengthUnit), 
                    ConvertToInches(rowSpacingValue, rowSpacingUnit));
                count = ConvertToRequiredUnits(count, areaUnit);
            }
        }

        return count.Value;
    }

    private static bool IsValidDimensions(double length, double width)
    {
        return length != 0 && width != 0;
    }

    private static bool IsPlantCountValid(string counts)
    {
        return InputValidationHelper.IsListOfNumbers(counts) && !string.IsNullOrEmpty(counts); ;
    }

    private static double CalculateAveragePlantCount(string counts)
    {
        var plantCountTokens = counts.Split(',');

        double sum = 0;
        int tokenCount = 0;

        // geting the averge plant count for a 'row'
        foreach (var token in plantCountTokens)
        {
            if (double.TryParse(token, out double val))
            {
                sum += val;
                tokenCount++;
            }
        }

        // If no token parses, tokenCount is 0 and the result is NaN (0/0), which fails the
        // caller's average > 0 check and so yields 0.
        return sum / tokenCount;
    }

    private static double ConvertToInches(double value, string unit)
    {
        // Any unit other than the centimeters constant, including inches or an empty string, is
        // taken as already being in inches.
        return unit == Centimeters ? UnitConversion.ConvertUnits(value, "cm", "in") : value;
    }

    private static UnitsPerArea CalcUnitsPerSqft(double count, double length, double spacing)
    {
        // There are 144 square inches per square foot: 10 plants over a 36 in length at 30 in
        // spacing gives 10*144/1080 ≈ 1.33 plants/ft2.
        return new UnitsPerArea(count * 144 / (length * spacing), new AreaUOMft2());
    }

    private static UnitsPerArea ConvertToRequiredUnits(UnitsPerArea count, string unit)
    {
        switch (unit)
        {
            case PlantsPerSquareFoot:
                return count.ConvertToUOM(new AreaUOMft2());
            // Per-acre and per-hectare results are rounded to whole plants, while the square-foot
            // and square-metre results keep their decimals.
            case PlantsPerAcre:
                var val = Math.Round(count.ConvertToUOM(new AreaUOMAcre()).Value); // round to get rid of decimal
                return new UnitsPerArea(val, new AreaUOMAcre()); 
            case PlantsPerSquareMeter:
                return count.ConvertToUOM(new AreaUOMM2());
            case PlantsPerHectare:
                var val2 = Math.Round(count.ConvertToUOM(new AreaUOMHectare()).Value); // round to get rid of decimal
                return new UnitsPerArea(val2, new AreaUOMHectare());
        }

        // An unrecognised unit string returns the per-square-foot value unchanged.
        return count;
    }
}
