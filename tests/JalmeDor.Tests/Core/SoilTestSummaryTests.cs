/*
 * Builds a most-recent summary from a single soil test and checks that readings are looked up by
 * the test's field area and the property name under which each was set.
 */
using CropRecordsClientDB;
using CropRecordsPCL.Models;

namespace JalmeDor.Tests.Core;

/// <summary>
/// The most recent soil tests summary, built from a field area's soil tests as the soil test
/// screen builds it.
/// </summary>
public class SoilTestSummaryTests
{
    [Fact]
    public void EachReadingIsListedUnderItsOwnName()
    {
        var area = Guid.NewGuid();
        var soilTest = new SoilTest(null)
        {
            SoilTestFieldAreaID = area, ImportDate = new DateTime(2024, 10, 1),
            VAST = "30", SLAN = "12", Organic_Carbon = "1.5", WalkleyBlackOrganicMatter_Percent = "2.6",
            POX_C_ppm = "450", PermanentWiltingPoint_Percent = "14", Total_N_Percent = "0.2",
        };

        // Only one test is given, so the most recent value for the area is that test's value. VAST
        // and Organic_Carbon are set but not looked up.
        var summary = new ISoilTest_Manager(null, null).SoilTestSummary(new List<ISoilTest> { soilTest });

        Assert.Equal("12", summary.GetMostRecentNutrient(area, "SLAN").NutrientValue);
        Assert.Equal("2.6", summary.GetMostRecentNutrient(area, "WalkleyBlackOrganicMatter_Percent").NutrientValue);
        Assert.Equal("14", summary.GetMostRecentNutrient(area, "PermanentWiltingPoint_Percent").NutrientValue);
        Assert.Equal("0.2", summary.GetMostRecentNutrient(area, "Total_N_Percent").NutrientValue);
    }
}
