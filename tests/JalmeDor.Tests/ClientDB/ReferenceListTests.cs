using System;
using System.Collections.Generic;
using System.Data.SQLite;
using System.IO;
using CropRecordsClientDB;
using SoldaNex;

namespace JalmeDor.Tests.ClientDB;

/// <summary>
/// The edited drop-down lists, price dates and fertility plan entries in a local database, through
/// the program's own classes as its editors use them.
/// </summary>
public class ReferenceListTests : IDisposable
{
    readonly string folder = Path.Combine(Path.GetTempPath(), "jalmedor-lists-" + Guid.NewGuid().ToString("N"));
    readonly UserDB userDB;

    public ReferenceListTests()
    {
        Directory.CreateDirectory(folder);
        userDB = new UserDB(Path.Combine(folder, "user.db"), new CREventSource());
        userDB.dbinfo.UserID = Guid.NewGuid();
        userDB.dbinfo.ClientDeviceID = Guid.NewGuid();
    }

    public void Dispose()
    {
        SQLiteConnection.ClearAllPools();
        try { Directory.Delete(folder, true); } catch (IOException) { }
    }

    [Fact]
    public void ObsoleteSetOnASavedEntry_IsStored()
    {
        var dbinfo = userDB.dbinfo;
        var workType = new FieldWorkType(dbinfo) { Description = "Tillage" };
        var rating = new OverallRating(dbinfo) { Rating = "Good" };
        var weedType = new WeedType(dbinfo) { WeedTypeName = "Grass" };
        var stage = new CropStage(dbinfo) { Stage = "Flag leaf" };
        var equipmentType = new EquipmentType(dbinfo) { EquipmentTypeName = "Sprayer" };
        var maker = new EquipmentManufacturer(dbinfo) { Manufacturer = "Bourgault", Category = "Seeding" };
        var soilArea = new SoilTestFieldArea(dbinfo) { FieldArea = "North" };
        var tissueArea = new TissueTestFieldArea(dbinfo) { FieldArea = "North" };
        workType.Save(); rating.Save(); weedType.Save(); stage.Save(); equipmentType.Save(); maker.Save(); soilArea.Save(); tissueArea.Save();
        workType.Obsolete = rating.Obsolete = weedType.Obsolete = stage.Obsolete = equipmentType.Obsolete = maker.Obsolete = soilArea.Obsolete = tissueArea.Obsolete = true;
        workType.Save(); rating.Save(); weedType.Save(); stage.Save(); equipmentType.Save(); maker.Save(); soilArea.Save(); tissueArea.Save();

        Assert.True(new FieldWorkType(dbinfo, workType.FieldWorkTypeID).Obsolete);
        Assert.True(new OverallRating(dbinfo, rating.OverallRatingID).Obsolete);
        Assert.True(new WeedType(dbinfo, weedType.WeedTypeID).Obsolete);
        Assert.True(new CropStage(dbinfo, stage.CropStageID).Obsolete);
        Assert.True(new EquipmentType(dbinfo, equipmentType.EquipmentTypeID).Obsolete);
        Assert.True(new EquipmentManufacturer(dbinfo, maker.EquipmentManufacturerID).Obsolete);
        Assert.True(new SoilTestFieldArea(dbinfo, soilArea.SoilTestFieldAreaID).Obsolete);
        Assert.True(new TissueTestFieldArea(dbinfo, tissueArea.TissueTestFieldAreaID).Obsolete);
    }

    [Fact]
    public void DeletedEntries_AreAnnouncedWithTheirIDs()
    {
        var dbinfo = userDB.dbinfo;
        var events = dbinfo.CREventSource;
        var destroyed = new List<Guid>();
        void Note(CR_EventArgs args, Guid id) { if (args.EventTypeVerb == CREventTypeVerb.Destroy) destroyed.Add(id); }
        events.WeedType_Event += (s, a) => Note(a, a.WeedTypeID);
        events.Weed_Event += (s, a) => Note(a, a.WeedID);
        events.WeedSeverity_Event += (s, a) => Note(a, a.WeedSeverityID);
        events.WeedStage_Event += (s, a) => Note(a, a.WeedStageID);
        events.HerbicideGroup_Event += (s, a) => Note(a, a.HerbicideGroupID);
        events.HerbicideRateUnit_Event += (s, a) => Note(a, a.HerbicideRateUnitID);
        events.InsecticideGroup_Event += (s, a) => Note(a, a.InsecticideGroupID);
        events.PartCategory_Event += (s, a) => Note(a, a.PartCategoryID);
        events.HarvestOperationType_Event += (s, a) => Note(a, a.HarvestOperationTypeID);

        var weedType = new WeedType(dbinfo); weedType.Save();
        var weed = new Weed(dbinfo); weed.Save();
        var severity = new WeedSeverity(dbinfo); severity.Save();
        var stage = new WeedStage(dbinfo); stage.Save();
        var herbicideGroup = new HerbicideGroup(dbinfo); herbicideGroup.Save();
        var rateUnit = new HerbicideRateUnit(dbinfo); rateUnit.Save();
        var insecticideGroup = new InsecticideGroup(dbinfo); insecticideGroup.Save();
        var category = new PartCategory(dbinfo); category.Save();
        var harvestType = new HarvestOperationType(dbinfo); harvestType.Save();
        var ids = new List<Guid> { weedType.WeedTypeID, weed.WeedID, severity.WeedSeverityID, stage.WeedStageID,
            herbicideGroup.HerbicideGroupID, rateUnit.HerbicideRateUnitID, insecticideGroup.InsecticideGroupID,
            category.PartCategoryID, harvestType.HarvestOperationTypeID };

        Assert.True(weedType.Delete());
        weed.Delete(); severity.Delete(); stage.Delete(); herbicideGroup.Delete(); rateUnit.Delete();
        insecticideGroup.Delete(); category.Delete(); harvestType.Delete();

        Assert.DoesNotContain(Guid.Empty, ids);
        Assert.Equal(ids, destroyed);
    }

    [Theory]
    [InlineData(false, 1, 1, ProductPriceDateTypeEnum.SpringFertilizer)]
    [InlineData(false, 8, 1, ProductPriceDateTypeEnum.FallFertilizer)]
    [InlineData(true, 7, 31, ProductPriceDateTypeEnum.SpringFertilizer)]
    [InlineData(true, 12, 31, ProductPriceDateTypeEnum.FallFertilizer)]
    public void SeasonChosenForADateAlreadyOnItsBoundary_IsKept(bool end, int month, int day, ProductPriceDateTypeEnum season)
    {
        var price = new ProductPrice(userDB.dbinfo);
        var date = new DateTime(2024, month, day, 0, 0, 0, DateTimeKind.Utc);
        if (end)
        {
            price.DateTo = date;
            price.DateToSelectionMode = season;
            Assert.Equal(season, price.DateToSelectionMode);
        }
        else
        {
            price.DateFrom = date;
            price.DateFromSelectionMode = season;
            Assert.Equal(season, price.DateFromSelectionMode);
        }
    }

    [Fact]
    public void FertilityPlanEntries_LoadedByAnUnknownID_DoNotExist()
    {
        Assert.False(new FertilityPlanBlend(userDB.dbinfo, Guid.NewGuid()).ExistsInDatabase);
        Assert.False(new FertilityPlanFieldWorkOrder(userDB.dbinfo, Guid.NewGuid()).ExistsInDatabase);
    }
}
