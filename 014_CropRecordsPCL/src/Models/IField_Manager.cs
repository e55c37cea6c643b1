/*
 * Extension helpers over a field. They join distinct crop or plant groups into comma lists, choose
 * a soil test and total nitrate values for a year, and find a field's planting, farm and company.
 * The Try methods wrap GetCropPlantingForYear, which sorts the field's plantings by year then
 * acres and picks one for the requested year; the company comes from that farm's owner ID.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace CropRecordsPCL.Models;

public static class IField_Manager
{
    /// <summary>
    /// Joins each distinct group in first-seen order with bare commas; plantings in groups A, B, A
    /// give "A,B", and an empty list gives an empty string.
    /// </summary>
    public static string CropGroupForCropPlantings(this IField field,
        List<ICropPlanting> cropPlantings)
    {
        string retString = "";

        // True until the first group is appended, so only later groups get a leading comma.
        bool addComma = true;

        var cropGroupDone = new List<string>();
        foreach (var cropGroup in cropPlantings)
        {
            string cg = ICropPlanting_Manager.CropGroup(cropGroup);
            if (cropGroupDone.Contains(cg))
                continue;

            cropGroupDone.Add(cg);

            if (!addComma) retString += ",";
            else addComma = false;

            retString += cg;
        }

        return retString;
    }

    /// <summary>
    /// Same joining as CropGroupForCropPlantings, using each planting's plant group instead.
    /// </summary>
    public static string PlantGroupForCropPlantings(this IField field,
        List<ICropPlanting> cropPlantings)
    {
        string retString = "";

        bool addComma = true;

        var cropGroupDone = new List<string>();
        foreach (var p in cropPlantings)
        {
            string cg = ICropPlanting_Manager.PlantGroup(p);
            if (cropGroupDone.Contains(cg))
                continue;

            cropGroupDone.Add(cg);

            if (!addComma) retString += ",";
            else addComma = false;

            retString += cg;
        }

        return retString;
    }

    /// <summary>
    /// Returns the first qualifying test in the list's own order, so the caller's sorting decides
    /// which is most recent; a field with an empty ID gets null.
    /// </summary>
    public static ISoilTest MostRecentCompleteSoilTestsForFieldAreaAtDate
    (this IField field, List<ISoilTest> fieldAreaSoilTests, DateTime ReportDate)
    {
        ISoilTest retVal = null;

        // A test qualifies when it is not a VRMR import, is dated strictly before ReportDate, has
        // an OM percent other than "" and "0", and comes from a top soil depth.
        if (field.FieldID != Guid.Empty)
            retVal = fieldAreaSoilTests.FirstOrDefault(t => t.ImportType != "VRMR" && t.ReportDate < ReportDate && t.OMPercent != ""
                                                            && t.OMPercent != "0" && SoilTestHelper.IsTopSoilSampleDepth(t.SampleDepth));

        return retVal;
    }

    /// <summary>
    /// Builds a top value (n) from the newest qualifying top-depth row and a deeper total (p) from
    /// same-day deeper rows, each converted by GetNutrientInPounds; returns (0, 0) when no top row
    /// has a positive NO3 or NO3_0_6.
    /// </summary>
    public static (double n, double p) N_ForYear_ForFieldArea(this IField field, List<ISoilTest> allSoilTestsForFieldArea, string NYear)
    {
        (double n, double p) res = (0.0, 0.0);

        // An empty NYear matches nothing, because the extra empty check drops those rows, so the
        // result stays (0, 0).
        List<ISoilTest> tests = allSoilTestsForFieldArea.Where(t =>
        {
            return
                t.UseForNYear == NYear && t.ImportType != "VRMR" && t.UseForNYear != "";
        }).ToList();

        if (tests != null)
        {
            // NegativeInfinity and MinValue mark values not found yet; later code tests for a
            // positive or negative value rather than comparing against these.
            DateTime topSoilDate = DateTime.MinValue;
            float topSoilPLbsPerAcre = float.NegativeInfinity;
            float totalPLbsPerAcre = float.NegativeInfinity;
            float topSoilNLbsPerAcre = float.NegativeInfinity;
            float totalNLbsPerAcre = float.NegativeInfinity;
            double topSoilPSampleDepthFromInch = double.MinValue;
            double topSoilPSampleDepthToInch = double.MinValue;
            double topSoilNSampleDepthFromInch = double.MinValue;
            double topSoilNSampleDepthToInch = double.MinValue;

            // When several top-depth rows qualify, the one with the latest ReportDate wins.
            var topSoilTestRow = tests
                .Where(x => SoilTestHelper.IsTopSoilSampleDepth(x.SampleDepth) &&
                            (Helper.ConvertNumbers.IsPositiveDecimal(x.NO3) || Helper.ConvertNumbers.IsPositiveDecimal(x.NO3_0_6)))
                .OrderByDescending(x => x.ReportDate)
                .FirstOrDefault();

            if (topSoilTestRow != null)
            {
                DateTime topSoilReportDate = topSoilTestRow.ReportDate;

                var topSoilSampleDepthInch = SoilTestHelper.GetSampleDepthInInches(topSoilTestRow.SampleDepth, 8, 24);
                topSoilPSampleDepthFromInch = topSoilSampleDepthInch.start;
                topSoilPSampleDepthToInch = topSoilSampleDepthInch.end;
                // The deeper range starts where the top sample ends, and its end is raised to the
                // deepest end among later rows; e.g. a top range ending at 6 and later rows ending
                // at 12 and 24 give 6 to 24.
                topSoilNSampleDepthFromInch = topSoilSampleDepthInch.end;

                if (Helper.ConvertNumbers.IsPositiveDecimal(topSoilTestRow.NO3))
                    topSoilPLbsPerAcre = float.Parse(topSoilTestRow.NO3);
                if (Helper.ConvertNumbers.IsPositiveDecimal(topSoilTestRow.NO3_0_6))
                    topSoilNLbsPerAcre = float.Parse(topSoilTestRow.NO3_0_6);

                // Only rows from the same calendar day as the chosen top row, at a non-top depth,
                // with a positive NO3 or NO3_0_6, add to the deeper totals.
                foreach (var laterSoilTestRow in tests
                             .Where(x => x.ReportDate.Date == topSoilTestRow.ReportDate.Date && SoilTestHelper.IsTopSoilSampleDepth(x.SampleDepth) == false &&
                                         (Helper.ConvertNumbers.IsPositiveDecimal(x.NO3) || Helper.ConvertNumbers.IsPositiveDecimal(x.NO3_0_6))))
                {
                    var laterSoilTestRowSampleDepthInch = SoilTestHelper.GetSampleDepthInInches(laterSoilTestRow.SampleDepth, 8, 24);
                    if (laterSoilTestRowSampleDepthInch.end > topSoilNSampleDepthToInch)
                        topSoilNSampleDepthToInch = laterSoilTestRowSampleDepthInch.end;

                    if (Helper.ConvertNumbers.IsPositiveDecimal(laterSoilTestRow.NO3))
                    {
                        float nitrate = float.Parse(laterSoilTestRow.NO3);
                        // The first positive value replaces the sentinel and later ones add to it,
                        // so 10 then 5 gives 15.
                        if (totalPLbsPerAcre < 0)
                            totalPLbsPerAcre = nitrate;
                        else
                            totalPLbsPerAcre += nitrate;
                    }

                    if (Helper.ConvertNumbers.IsPositiveDecimal(laterSoilTestRow.NO3_0_6))
                    {
                        float nitrate = float.Parse(laterSoilTestRow.NO3_0_6);
                        if (totalNLbsPerAcre < 0)
                            totalNLbsPerAcre = nitrate;
                        else
                            totalNLbsPerAcre += nitrate;
                    }
                }

                // Only positive values are passed as text; missing ones go in as empty strings,
                // along with the matching depth range.
                if (topSoilPLbsPerAcre > 0.0 || topSoilNLbsPerAcre > 0.0)
                {
                    string topabc = string.Empty;
                    if (topSoilPLbsPerAcre > 0.0)
                        topabc = topSoilPLbsPerAcre.ToString();
                    string depthabc = string.Empty;
                    if (topSoilNLbsPerAcre > 0.0)
                        depthabc = topSoilNLbsPerAcre.ToString();
                    string topSoilPLbsPerAcreValue =
                        NutrientPPM.NutrientWeightPerAcreCalculator.GetNutrientInPounds(topabc, depthabc,
                            topSoilPSampleDepthFromInch, topSoilPSampleDepthToInch);
                    res.n = 0.0;
                    // If the calculator's text does not parse, TryParse leaves res.n at 0.
                    double.TryParse(topSoilPLbsPerAcreValue, out res.n);

                    string bottomabc = string.Empty;
                    if (totalPLbsPerAcre > 0.0)
                        bottomabc = totalPLbsPerAcre.ToString();
                    string bottomdepthabc = string.Empty;
                    if (totalNLbsPerAcre > 0.0)
                        bottomdepthabc = totalNLbsPerAcre.ToString();
                    string totalSoilNLbsPerAcreValue =
                        NutrientPPM.NutrientWeightPerAcreCalculator.GetNutrientInPounds(bottomabc, bottomdepthabc,
                            topSoilNSampleDepthFromInch, topSoilNSampleDepthToInch);
                    res.p = 0.0;
                    // Likewise, unparseable text leaves res.p at 0.
                    double.TryParse(totalSoilNLbsPerAcreValue, out res.p);
                }
            }
        }

        return res;
    }

    /// <summary>
    /// Parsing of the unit text is left entirely to AreaUOM.LoadFromString.
    /// </summary>
    public static AreaUOM AreaUnitOfMeasure(this IField field)
    {
        var measure = AreaUOM.LoadFromString(field.AcresUnit);
        return measure;
    }
    

    /// <summary>
    /// Steps back one year at a time from the current calendar year down to 2010 and stops at the
    /// first year with a planting. Success also needs that planting's farm and company, so a
    /// planting found without a company still returns false with a null result.
    /// </summary>
    public static bool TryGetCropPlantingCompanyFarmForMostRecentCrop(this IField field, IFieldRepository fieldRepository, ICompanyRepository companyRepository,
        out (ICropPlanting cropPlanting, IFarm farm, ICompany company)? cropPlantingCompanyFarm)
    {
        int cropYear = DateTime.Now.Year;

        ICropPlanting cropPlantingGlobal = null;
        IFarm farmGlobal = null;
        ICompany companyGlobal = null;

        while (cropYear >= 2010 && cropPlantingGlobal == null)
        {
            GetCropPlantingForYear(field, fieldRepository, companyRepository, cropYear, out ICropPlanting cropPlanting, out IFarm farm, out ICompany company);

            cropPlantingGlobal = cropPlanting;
            farmGlobal = farm;
            companyGlobal = company;
            cropYear--;
        }

        bool success = false;
        cropPlantingCompanyFarm = null;
        if (cropPlantingGlobal != null && farmGlobal != null && companyGlobal != null)
        {
            cropPlantingCompanyFarm = (cropPlantingGlobal, farmGlobal, companyGlobal);
            success = true;
        }
        return success;
    }

    /// <summary>
    /// Single-year version: returns true with the tuple only when a planting, its farm and the
    /// owning company are all found for cropYear.
    /// </summary>
    public static bool TryGetCropPlantingCompanyFarmForYear(this IField field, IFieldRepository fieldRepository, ICompanyRepository companyRepository, int cropYear,
        out (ICropPlanting cropPlanting, IFarm farm, ICompany company)? cropPlantingCompanyFarm)
    {
        GetCropPlantingForYear(field, fieldRepository, companyRepository, cropYear, out ICropPlanting cropPlanting, out IFarm farm, out ICompany company);
        
        bool success = false;
        cropPlantingCompanyFarm = null;
        if (cropPlanting != null && farm != null && company != null)
        {
            cropPlantingCompanyFarm = (cropPlanting, farm, company);
            success = true;
        }

        return success;
    }
        
    /// <summary>
    /// Among this year's plantings that have a farm, sorted by acres descending, the first with
    /// varieties is chosen. If none has any, each match overwrites the last, so the smallest-acre
    /// planting wins; e.g. 100 and 50 acre plantings without varieties give the 50 acre one.
    /// </summary>
    [Obsolete("GetCropPlantingForYear is deprecated because its name is misleading and out parameters are generally discouraged, please use TryGetCropPlantingCompanyFarmForYear instead")]
    public static void GetCropPlantingForYear(IField field, IFieldRepository fieldRepository, ICompanyRepository companyRepository, int cropYear, out ICropPlanting cropPlanting, out IFarm farm, out ICompany company)
    {
        var sortedCrops = fieldRepository.CropPlantings(field)
            .OrderByDescending(x => x.CropYear)
            .ThenByDescending(x => x.Acres).ToList();

        farm = null;
        cropPlanting = null;
        foreach (var cp in sortedCrops)
        {
            if (cp.IFarm != null)
            {
                if (cp.CropYear == cropYear)
                {
                    farm = cp.IFarm;
                    cropPlanting = cp;

                    var varieties = cropPlanting?.IVarieties();

                    if (varieties is { Count: > 0 }) break; //we found one with varieties
                }
            }
        }

        company = null;

        // The company is looked up only when a farm was found and its owner ID is not empty;
        // otherwise company stays null.
        if (farm != null)
            if (farm.OwnedByCompanyID != Guid.Empty)
                company = companyRepository.GetByID(farm.OwnedByCompanyID);
    }

    /// <summary>
    /// Trims whitespace, then any '(' characters, and parses the leading digits: "(12) North" gives
    /// 12, while "North 12" or "( 12" has no leading digit and returns false with 0. A null
    /// FieldName throws, and too many digits for an int also returns false.
    /// </summary>
    public static bool TryExtractFieldNumber(this IField field, out int fieldID)
    {
        var trimStart = field.FieldName.Trim().Trim('(');
        var takeWhile = trimStart.TakeWhile(char.IsDigit);
        var charRay = takeWhile.ToArray();
        var chars = new string(charRay);
        var sameResult = int.TryParse(chars, out fieldID);
        
        return sameResult;
    }
}
