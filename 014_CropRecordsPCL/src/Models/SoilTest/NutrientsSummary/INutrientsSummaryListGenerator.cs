/*
 * Builds nutrient summary lists for a field area or a sample name as of a report date, or for a
 * given set of soil tests at a date. Each field-area and sample-name lookup has a full form taking
 * a target sample depth and a default depth range and unit, and a _SubSoilCompatibility form
 * taking only the N year.
 */
using System;
using System.Collections.Generic;

namespace CropRecordsPCL.Models.SoilTest.NutrientsSummary;

public interface INutrientsSummaryListGenerator
{
    NutrientsSummaryList GetMostRecentNutrientsForFieldArea_SubSoilCompatibility(IField field,
        DateTime reportDate, Guid soilTestFieldAreaID, string nYear);

    /// <summary>
    /// NYear is capitalised here but nYear elsewhere, so named arguments must match each method's
    /// spelling.
    /// </summary>
    NutrientsSummaryList GetMostRecentNutrientsForFieldArea(IField field, DateTime reportDate,
        Guid soilTestFieldAreaID, string NYear, string targetSampleDepth, long defaultSoilTestDepth0, long defaultSoilTestDepth1, string defaultSoilTestDepthUnit);

    NutrientsSummaryList GetMostRecentNutrientsForFieldAreaAtDate(List<ISoilTest> soiltestForFieldArea, DateTime dateToFindNutrientsFor);

    /// <summary>
    /// The parameter order differs from the field-area form: targetSampleDepth comes before nYear
    /// here.
    /// </summary>
    NutrientsSummaryList GetMostRecentNutrientsForSampleName(IField field, DateTime reportDate,
        Guid soilTestSampleNameID, string targetSampleDepth, string nYear, long defaultSoilTestDepth0, long defaultSoilTestDepth1, string defaultSoilTestDepthUnit);

    NutrientsSummaryList GetMostRecentNutrientsForSampleName_SubSoilCompatibility(IField field, DateTime reportDate,
        Guid soilTestSampleNameID, string nYear);

}
