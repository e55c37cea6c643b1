using System.Data.SQLite;
using CropRecordsClientDB;
using CropRecordsPCL;
using CropRecordsPCL.Models;
using CropRecordsPCL.Reports;
using CropRecordsPCL.Reports.CropFertilityPlanReport;
using Microsoft.Extensions.Logging.Abstractions;

namespace JalmeDor.Tests.Reports;

/// <summary>
/// The totals that the crop fertility plan and farm spraying reports print.
/// </summary>
public class ReportTotalsTests
{
    [Fact]
    public void FertilityPlanProductTotals_ABlendFertilizerWithNoNPriceForTheSeason_IsTotalled()
    {
        string folder = Path.Combine(Path.GetTempPath(), "jalmedor-totals-" + Guid.NewGuid().ToString("N"));
        Directory.CreateDirectory(folder);
        try
        {
            var userDB = new UserDB(Path.Combine(folder, "user.db"), new CREventSource());
            userDB.dbinfo.UserID = Guid.NewGuid();
            userDB.dbinfo.ClientDeviceID = Guid.NewGuid();
            var farm = new Farm_Desktop(userDB.dbinfo) { FarmName = "Plan Farm" };
            farm.Save();
            // The N reference product has no price for the farm, year and season.
            new Fertilizer(userDB.dbinfo) { FertilizerName = "Urea", N = 46 }.Save();
            var blendFertilizer = new BlendFertilizer(userDB.dbinfo) { FertilizerName = "Starter 10-34-0", N = 10, P = 34 };
            blendFertilizer.Save();

            var totals = new List<CropFertilityPlanProductTotal>();
            var totaller = new ProductTotaller(new FarmRepository_Desktop(new CRDataContext(NullLogger<CRDataContext>.Instance, userDB.dbinfo, userDB.dbinfo, userDB.dbinfo)));
            totaller.SetTotals(totals);
            totaller.AddBlendFertilizerToTotals(blendFertilizer, QuantityFactory.CreateQuantity(500, "lbs"), farm, 2024, Season.Spring);

            Assert.Equal(500, Assert.Single(totals).ProductQuantity);
        }
        finally
        {
            SQLiteConnection.ClearAllPools();
            try { Directory.Delete(folder, true); } catch (IOException) { }
        }
    }

    [Fact]
    public void FertilityPlanCropTotals_AGroupNamedInsideALongerGroup_GetsItsOwnRow()
    {
        var totals = new List<CropFertilityPlanCropTotal>();
        var totaller = new CropTotaller(totals);

        totaller.AddToCropGroupTotals("Cereal,Oilseed", 4000, new Area(160, new AreaUOMAcre()));
        totaller.AddToCropGroupTotals("Cereal", 3000, new Area(80, new AreaUOMAcre()));

        Assert.Equal(new[] { "Cereal,Oilseed", "Cereal" }, totals.Select(t => t.CropGroup));
        Assert.Equal(new[] { 160.0, 80.0 }, totals.Select(t => t.TotalAcres));
    }

    [Fact]
    public void FarmSprayingFieldTotals_OneProductInTwoUnits_GivesARowPerUnit()
    {
        var field = new FarmSprayingReportField();
        field.SprayOperations.Add(new FarmSprayingReportSprayOperation { OrderAcres = 40, Sprays = { new FarmSprayingReportSpray { Product = "Glyphosate", Rate = "1", RateType = "L/ac" } } });
        field.SprayOperations.Add(new FarmSprayingReportSprayOperation { OrderAcres = 40, Sprays = { new FarmSprayingReportSpray { Product = "Glyphosate", Rate = "10", RateType = "ac/case" } } });

        var totals = FarmSprayingReportXmlLoader.CalculateFarmSprayingReportFieldSprayTotals(field);

        Assert.Equal(new[] { (40.0, "L"), (4.0, "cases") }, totals.Select(t => (t.Total, t.Unit)));
    }
}
