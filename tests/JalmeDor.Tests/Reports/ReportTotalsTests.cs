/*
 * Tests for the totals and images that the reports produce, each against a fresh file-backed
 * SQLite user database. The constructor creates the database and gives it random user and device
 * IDs. It saves a farm and urea at 46 % N, then builds a ProductTotaller over a farm repository
 * and hands it the productTotals list that it appends to. xUnit creates a new instance for each
 * test, so no test sees another's rows. Dispose clears the SQLite pools before deleting the
 * folder.
 */
using System.Data.SQLite;
using CropRecordsClientDB;
using CropRecordsPCL;
using CropRecordsPCL.Models;
using CropRecordsPCL.Reports;
using CropRecordsPCL.Reports.CropFertilityPlanReport;
using CropRecordsPCL.Reports.YieldPotentialProgramReport;
using CropRecordsPCL.Models.YieldPotentialProgram.CropPlantingSummaryImages;
using CropRecordsPCL.TalreVans;
using Microsoft.Extensions.Logging.Abstractions;

namespace JalmeDor.Tests.Reports;

/// <summary>
/// The totals and images that the crop, crop fertility plan, farm spraying and yield potential
/// reports print.
/// </summary>
public class ReportTotalsTests : IDisposable
{
    readonly string folder = Path.Combine(Path.GetTempPath(), "jalmedor-totals-" + Guid.NewGuid().ToString("N"));
    readonly DBInfo dbinfo;
    readonly Farm_Desktop farm;
    readonly Fertilizer urea;
    readonly ProductTotaller productTotaller;
    readonly List<CropFertilityPlanProductTotal> productTotals = new();

    public ReportTotalsTests()
    {
        Directory.CreateDirectory(folder);
        // UserDB creates the database file; only its dbinfo is kept, and every saved model writes
        // through it.
        dbinfo = new UserDB(Path.Combine(folder, "user.db"), new CREventSource()).dbinfo;
        dbinfo.UserID = Guid.NewGuid();
        dbinfo.ClientDeviceID = Guid.NewGuid();
        farm = new Farm_Desktop(dbinfo) { FarmName = "Plan Farm" };
        farm.Save();
        // Urea is the farm's N reference product.
        urea = new Fertilizer(dbinfo) { FertilizerName = "Urea", N = 46 };
        urea.Save();
        // The data context takes the same dbinfo for each of its three database slots.
        productTotaller = new ProductTotaller(new FarmRepository_Desktop(new CRDataContext(NullLogger<CRDataContext>.Instance, dbinfo, dbinfo, dbinfo)));
        // The totaller appends to this list, so the tests assert on productTotals directly.
        productTotaller.SetTotals(productTotals);
    }

    public void Dispose()
    {
        SQLiteConnection.ClearAllPools();
        try { Directory.Delete(folder, true); } catch (IOException) { }
    }

    /// <summary>
    /// The blend is saved so that it has an ID the totaller can look up.
    /// </summary>
    BlendFertilizer SavedBlendFertilizer(string name, double n, double p, double k)
    {
        var blendFertilizer = new BlendFertilizer(dbinfo) { FertilizerName = name, N = n, P = p, K = k };
        blendFertilizer.Save();
        return blendFertilizer;
    }

    [Fact]
    public void FertilityPlanProductTotals_ABlendFertilizerWithNoNPriceForTheSeason_IsTotalled()
    {
        // No price list exists, so there is no N price for 2024 Spring; the blend must still be
        // totalled with its 500 lbs.
        productTotaller.AddBlendFertilizerToTotals(SavedBlendFertilizer("Starter 10-34-0", 10, 34, 0), QuantityFactory.CreateQuantity(500, "lbs"), farm, 2024, Season.Spring);

        Assert.Equal(500, Assert.Single(productTotals).ProductQuantity);
    }

    [Fact]
    public void FertilityPlanProductTotals_ABlendFertilizerWithAUreaNPrice_GetsNoNaNCost()
    {
        var priceList = new PriceList(dbinfo) { Active = true, Description = "Plan Farm prices" };
        priceList.Save();
        // The permission links the price list to the farm, which is how the farm's prices are
        // found.
        new PriceListPermission(dbinfo) { PriceListID = priceList.PriceListID, PartyID = farm.FarmID }.Save();
        // The urea price covers all of 2024, so the 2024 Spring season falls in its range.
        new ProductPrice(dbinfo) { PriceListID = priceList.PriceListID, ProductID = urea.FertilizerID, Price = 880, PriceUnit = "$/tonne", DateFrom = new DateTime(2024, 1, 1), DateTo = new DateTime(2024, 12, 31) }.Save();

        // The blend carries only K, so the urea N price gives no K basis; the K dollars per pound
        // must come out as 0, not NaN.
        productTotaller.AddBlendFertilizerToTotals(SavedBlendFertilizer("Liquid Potash 0-0-25", 0, 0, 25), QuantityFactory.CreateQuantity(500, "lbs"), farm, 2024, Season.Spring);

        Assert.Equal(0, Assert.Single(productTotals).DollarsPerLbActualK);
    }

    [Fact]
    public void FertilityPlanFieldNPKS_AnActualNRateOnAHectareFarm_IsCountedInKgPerHa()
    {
        // 46 lb N/ac of urea is 100 lb/ac of product, 112 kg/ha, which carries 52 kg N/ha.
        urea.DefaultUnitsMetric = "lbs/ac Actual N";
        urea.Save();
        var blend = new Blend(dbinfo) { Description = "Urea only", FertilizerID1 = urea.FertilizerID, FertilizerPct1 = 100, DefaultUnits = "lbs/ac Actual N" };
        blend.Save();

        // The blend path (100 % urea) and the direct fertilizer path must both give the same 52 kg
        // N/ha.
        Assert.Equal(52, new FertilityPlanCropPlantingBlend(dbinfo) { BlendID = blend.BlendID, Rate = 46 }.npks_lbsPerAcre(true).N);
        Assert.Equal(52, new FertilityPlanCropPlantingBlend(dbinfo) { FertilizerID = urea.FertilizerID, Rate = 46 }.npks_lbsPerAcre(true).N);
    }

    [Fact]
    public void FertilityPlanCropTotals_AGroupNamedInsideALongerGroup_GetsItsOwnRow()
    {
        var totals = new List<CropFertilityPlanCropTotal>();
        var totaller = new CropTotaller(totals);

        // "Cereal" is a substring of "Cereal,Oilseed". Added second, it must get its own row of 80
        // acres instead of being folded into the 160-acre row.
        totaller.AddToCropGroupTotals("Cereal,Oilseed", 4000, new Area(160, new AreaUOMAcre()));
        totaller.AddToCropGroupTotals("Cereal", 3000, new Area(80, new AreaUOMAcre()));

        Assert.Equal(new[] { "Cereal,Oilseed", "Cereal" }, totals.Select(t => t.CropGroup));
        Assert.Equal(new[] { 160.0, 80.0 }, totals.Select(t => t.TotalAcres));
    }

    [Fact]
    public void CropReportLentilsSummary_AnExtraSmallRedVariety_GetsItsOwnRow()
    {
        var lentils = new Crop(dbinfo) { CropName = "Lentils", CropGroup = "Lentils", PlantGroup = "Pulse" };
        lentils.Save();
        // The "ESR" in the variety description is what should put it on the Extra Small Red row.
        var variety = new CropVariety(dbinfo) { CropID = lentils.CropID, Description = "CDC Impala ESR" };
        variety.Save();
        var dataContext = new CRDataContext(NullLogger<CRDataContext>.Instance, dbinfo, dbinfo, dbinfo);
        var totalAcres = new CropReportTotalAcres(new CropRepository(dataContext), new CropVarietyRepository(dataContext));

        totalAcres.AddAcres(lentils.CropID, variety.CropVarietyID, 160, 158, "");

        Assert.Equal("Extra Small Red", Assert.Single(totalAcres.GetLentilsSummary().Rows).Description);
    }

    [Fact]
    public void ActualVsTargetYieldPage_ATargetYieldAchievedMap_GetsItsOwnLegend()
    {
        var planting = new CropPlanting(dbinfo) { FarmID = farm.FarmID, CropYear = 2024 };
        planting.Save();
        string legendPath = Path.Combine(folder, "achieved-legend.jpg");
        new TargetYieldAchievedLegendGenerator().Generate(legendPath);
        // The legend image is generated first, then its path is saved on the planting's
        // achieved-map legend record, where the loader looks for it.
        planting.YPPTargetYieldAchievedMapLegend().SetFilePathAndSave(legendPath);
        var page = new ActualYieldvsTargetYieldPage();

        // "placeholder.jpg" is the fallback path, so the assert checks that the saved legend was
        // used instead.
        ActualYieldvsTargetYieldPage_Loader.Load(planting, page, folder, "placeholder.jpg");

        Assert.NotEqual("placeholder.jpg", page.TargetYieldAchievedMapLegendPath);
    }

    [Fact]
    public void FarmSprayingFieldTotals_OneProductInTwoUnits_GivesARowPerUnit()
    {
        var field = new FarmSprayingReportField();
        field.SprayOperations.Add(new FarmSprayingReportSprayOperation { OrderAcres = 40, Sprays = { new FarmSprayingReportSpray { Product = "Glyphosate", Rate = "1", RateType = "L/ac" } } });
        // Trace: 1 L/ac over 40 ac is 40 L, and 40 ac at 10 ac per case is 4 cases. Because the
        // rate types differ, the same product gives two rows.
        field.SprayOperations.Add(new FarmSprayingReportSprayOperation { OrderAcres = 40, Sprays = { new FarmSprayingReportSpray { Product = "Glyphosate", Rate = "10", RateType = "ac/case" } } });

        var totals = FarmSprayingReportXmlLoader.CalculateFarmSprayingReportFieldSprayTotals(field);

        Assert.Equal(new[] { (40.0, "L"), (4.0, "cases") }, totals.Select(t => (t.Total, t.Unit)));
    }
}
