/*
 * Checks that zone rates still load when a soil test summary's salinity is not a number. The
 * loader's repositories are DispatchProxy objects built by Make, and only the summary generator is
 * given an answer, a fixed summary. With that summary, zone 1's K rate reads 150 and its salinity
 * reads 0.
 */
using System.Reflection;
using CropRecordsPCL.Models;
using CropRecordsPCL.Models.SoilTest.NutrientsSummary;
using CropRecordsPCL.Models.YieldPotentialProgram;

namespace JalmeDor.Tests.Core;

/// <summary>
/// The zone rates the YPP nutrient maps load from each zone pair's most recent soil test.
/// </summary>
public class NutrientMapsZoneRatesLoaderTests
{
    public class Fake : DispatchProxy
    {
        internal object Answer;
        /// <summary>
        /// Returns the set Answer for every method whatever it is. Without an answer, value-type
        /// results get their default (0, false) and void or reference results get null, so calls on
        /// the repositories return empty values.
        /// </summary>
        protected override object Invoke(MethodInfo method, object[] args) =>
            Answer ?? (method.ReturnType.IsValueType && method.ReturnType != typeof(void) ? Activator.CreateInstance(method.ReturnType) : null);
    }

    static T Make<T>(object answer = null)
    {
        var fake = DispatchProxy.Create<T, Fake>();
        ((Fake)(object)fake).Answer = answer;
        return fake;
    }

    [Fact]
    public void ASalinityThatIsNotANumber_ReadsAsZero_AndTheOtherNutrientsStillLoad()
    {
        var summary = new NutrientsSummaryList { K = "150", Salinity = "n/a" };
        var loader = new NutrientMapsZoneRatesLoader(Make<ISoilTestFieldAreaRepository>(), Make<IFieldRepository>(), Make<INutrientsSummaryListGenerator>(summary));

        var rates = loader.GetZoneRates(Make<IField>(), DateTime.Now);

        Assert.Equal(150, rates.NutrientValuesByZoneK[1]);
        Assert.Equal(0, rates.NutrientValuesByZoneSalinity[1]);
    }
}
