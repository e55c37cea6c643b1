/*
 * Tests the client database classes against a real SQLite file. xUnit builds a fresh instance for
 * each test, so each test gets its own temporary folder and its own `user.db`. The constructor
 * gives that database's `dbinfo` random user and device IDs. Every model is built from that
 * `dbinfo` and saved, then loaded again through its `(dbinfo, id)` constructor before the
 * assertions check what came back. Notice tests subscribe through `dbinfo.CREventSource` before
 * saving, so that each Create, Update and Destroy is recorded in order. `Dispose` releases pooled
 * connections before deleting the folder.
 */
using System;
using System.Collections.Generic;
using System.Data.SQLite;
using System.Globalization;
using System.IO;
using CropRecordsClientDB;
using CropRecordsClientDB_Standard.Database;
using CropRecordsClientDB_Standard.Models.UserDeletion;
using CropRecordsPCL.GIS;
using Microsoft.Extensions.Logging.Abstractions;
using SoldaNex;

namespace JalmeDor.Tests.ClientDB;

/// <summary>
/// The local database through the program's own code: UserDB creates a new file, rows are saved
/// and read back, and the managers' write-access rule refuses who it should; the edited drop-down
/// lists, price dates, fertility plan entries and soil test records as their editors use them.
/// </summary>
public class LocalDatabaseTests : IDisposable
{
    /// <summary>
    /// The `N` format gives 32 hex digits with no hyphens, so each instance gets a separate folder
    /// and no two tests share a database file.
    /// </summary>
    readonly string folder = Path.Combine(Path.GetTempPath(), "jalmedor-clientdb-" + Guid.NewGuid().ToString("N"));
    readonly UserDB userDB;

    public LocalDatabaseTests()
    {
        Directory.CreateDirectory(folder);
        // The database file sits inside the per-test folder, so `Dispose` removes it along with
        // everything else the test wrote.
        userDB = new UserDB(Path.Combine(folder, "user.db"), new CREventSource());
        // Both IDs are set before any row is saved; the sync revision test checks that a saved
        // row's revision carries this `ClientDeviceID`.
        userDB.dbinfo.UserID = Guid.NewGuid();
        userDB.dbinfo.ClientDeviceID = Guid.NewGuid();
    }

    public void Dispose()
    {
        // Clearing the pools first releases open handles on the database file, so the recursive
        // delete can remove it; an `IOException` is swallowed so that cleanup never fails a test.
        SQLiteConnection.ClearAllPools();
        try { Directory.Delete(folder, true); } catch (IOException) { }
    }

    [Fact]
    public void NewDatabase_FarmAndField_AreSavedAndReadBackThroughTheManagers()
    {
        var dbinfo = userDB.dbinfo;
        var farm = new Farm_Desktop(dbinfo) { FarmName = "North Farm" };
        // `Save` returns a bool, and each of the three saves must report success before the rows
        // are read back.
        Assert.True(farm.Save());
        var field = new Field(dbinfo) { FieldName = "Home Quarter" };
        Assert.True(field.Save());
        // The farm and field are linked only through this setting row, built from the IDs their
        // own saves produced.
        var setting = new FarmFieldSetting_Desktop(dbinfo) { FarmID = farm.FarmID, FieldID = field.FieldID };
        Assert.True(setting.Save());

        // The second constructor loads by ID, so these assertions read stored rows rather than the
        // objects built above.
        var farmAgain = new Farm_Desktop(dbinfo, farm.FarmID);
        Assert.Equal("North Farm", farmAgain.FarmName);
        Assert.Equal("Home Quarter", new Field(dbinfo, field.FieldID).FieldName);
        Assert.Contains(farmAgain.FarmFieldSettings(), s => s.FieldID == field.FieldID);
    }

    [Fact]
    public void BinAddedToAFarm_IsListedForTheFarm_AndAnnouncedAsCreatedThenUpdatedThenDestroyed()
    {
        var dbinfo = userDB.dbinfo;
        var notices = new List<StorageLocation_EventArgs>();
        // Every storage location notice is recorded in arrival order, whatever object raised it.
        dbinfo.CREventSource.StorageLocation_Event += (source, args) => notices.Add(args);
        var farm = new Farm_Desktop(dbinfo) { FarmName = "Bin Farm" };
        farm.Save();

        // As Farm Inventory's Add Storage Location does: the farm link first, then the bin with the same id.
        var link = new FarmStorageLocation(dbinfo) { FarmID = farm.FarmID, Active = true, StorageLocationID = Guid.NewGuid() };
        link.Save();
        var bin = new StorageLocation(dbinfo) { StorageLocationID = link.StorageLocationID, StorageLocationName = "New Bin", StorageLocationType = "Bin" };
        bin.Save();
        // `Assert.Single` also fails if the link or the bin had produced a second location for the
        // farm.
        Assert.Equal(bin.StorageLocationID, Assert.Single(farm.StorageLocations()).StorageLocationID);

        bin.StorageLocationName = "Hopper 2";
        bin.Save();
        bin.Delete();
        // Exactly three notices are expected, so saving the farm link must raise none of them: the
        // first bin save is Create, the rename is Update, and `Delete` is Destroy.
        Assert.Equal(new[] { CREventTypeVerb.Create, CREventTypeVerb.Update, CREventTypeVerb.Destroy }, notices.Select(n => n.EventTypeVerb));
        Assert.All(notices, n => Assert.Equal(bin.StorageLocationID, n.StorageLocationID));
    }

    [Fact]
    public void LocalSave_QueuesARevisionForSync()
    {
        var farm = new Farm_Desktop(userDB.dbinfo) { FarmName = "Sync Farm" };
        farm.Save();

        // The revision is looked up by table name and row ID. It must exist, still need syncing,
        // and name this device.
        var revision = new Revision(userDB.dbinfo, "farms", farm.FarmID);
        Assert.True(revision.ExistsInDatabase);
        Assert.True(revision.SyncRequired);
        Assert.Equal(userDB.dbinfo.ClientDeviceID, revision.ClientDeviceID);
    }

    [Fact]
    public void WriteAccess_IsRefusedToAContactNotOnTheFarm_AndGivenToItsFarmer()
    {
        var dbinfo = userDB.dbinfo;
        var farm = new Farm_Desktop(dbinfo) { FarmName = "Access Farm" };
        farm.Save();
        var contact = new Contact(dbinfo) { FirstName = "Ann", LastName = "Grower" };
        contact.Save();

        // With no `FarmContact` row at all, the contact has no write access.
        Assert.False(farm.UserHasWriteAccess(contact));

        var farmContact = new FarmContact(dbinfo) { FarmID = farm.FarmID, ContactID = contact.ContactID, IsSprayOperator = true };
        farmContact.Save();
        // Being on the farm only as a spray operator still does not grant write access.
        Assert.False(farm.UserHasWriteAccess(contact));

        farmContact.IsFarmer = true;
        // Saving the same object again updates its row, and `IsFarmer` alone is what turns access
        // on.
        farmContact.Save();
        Assert.True(farm.UserHasWriteAccess(contact));
    }

    [Fact]
    public void GrowerGroupLink_WriteAccess_IsGivenToTheAdministratorOfTheGroupsCompany()
    {
        var dbinfo = userDB.dbinfo;
        var company = new Company(dbinfo) { CompanyName = "Retail Agro" };
        company.Save();
        var contact = new Contact(dbinfo) { FirstName = "Lee", LastName = "Agronomist" };
        contact.Save();
        new CompanyContactRole(dbinfo) { CompanyID = company.CompanyID, ContactID = contact.ContactID, IsCompanyAdministrator = true }.Save();
        var group = new CompanyGrowerGroup(dbinfo) { CompanyID = company.CompanyID };
        group.Save();

        // The link is never saved and its grower is a random ID, so access can only come through
        // the group's company, where the contact is administrator.
        var link = new CompanyGrowerGroupGrower(dbinfo) { CompanyGrowerGroupID = group.CompanyGrowerGroupID, GrowerID = Guid.NewGuid() };
        Assert.True(link.UserHasWriteAccess(contact));
    }

    [Fact]
    public void PriceListPermission_WriteAccess_IsGivenToTheFarmerOfItsFarm()
    {
        var dbinfo = userDB.dbinfo;
        var farm = new Farm_Desktop(dbinfo) { FarmName = "Price Farm" };
        farm.Save();
        var contact = new Contact(dbinfo) { FirstName = "Kim", LastName = "Grower" };
        contact.Save();
        new FarmContact(dbinfo) { FarmID = farm.FarmID, ContactID = contact.ContactID, IsFarmer = true }.Save();
        var priceList = new PriceList(dbinfo) { Description = "Spring prices" };
        priceList.Save();

        // `AddFarmPermission` returns the permission row for this farm; access follows from the
        // contact being its farmer.
        Assert.True(priceList.AddFarmPermission(farm).UserHasWriteAccess(contact));
    }

    [Fact]
    public void EquipmentMachineController_IsFoundByItsMachineControllerType()
    {
        var controllerTypeID = Guid.NewGuid();
        var controller = new EquipmentMachineController(userDB.dbinfo) { EquipmentID = Guid.NewGuid(), MachineControllerTypeID = controllerTypeID };
        controller.Save();

        // The lookup is by machine controller type, not by equipment ID, and must return the row
        // just saved.
        var found = EquipmentMachineControllerManager.GetEquipmentMachineController(userDB.dbinfo, controllerTypeID);
        Assert.Equal(controller.EquipmentMachineControllerID, found.EquipmentMachineControllerID);
    }

    [Fact]
    public void NewFarmWithoutASubscriber_IsListedAmongTheUsersSubscribedOrNewFarms()
    {
        // This test uses a separate login database in a `login` subfolder rather than `userDB`;
        // the contact and farm are saved through the device user's `dbinfo`.
        var user = new ClientDeviceUser(new LoginDB(Path.Combine(folder, "login"), null).dbinfo, new ClientDeviceUserLoginSettings()) { ClientDeviceUserID = Guid.NewGuid() };
        var contact = new Contact(user.dbinfo) { FirstName = "Ann", LastName = "Grower" };
        contact.Save();
        user.ContactID = contact.ContactID;
        // The company is never saved; only its ID is used as the farm's owner and as the grower
        // passed to `GrowerFarms`.
        var grower = new Company(user.dbinfo) { CompanyID = Guid.NewGuid() };
        var farm = new Farm_Desktop(user.dbinfo) { FarmName = "New Farm", NewFarm = true, OwnedByCompanyID = grower.CompanyID };
        farm.Save();
        new FarmContact(user.dbinfo) { FarmID = farm.FarmID, ContactID = contact.ContactID, IsFarmer = true }.Save();

        // The same farm must appear in all three lists; it has no subscriber and is marked
        // `NewFarm`, with the contact as its farmer.
        Assert.Contains(ClientDeviceUserManager.Farms(user, true, false, true), f => f.FarmID == farm.FarmID);
        Assert.Contains(ClientDeviceUserManager.FarmListItems(user, true, false), f => f.Farm.FarmID == farm.FarmID);
        Assert.Contains(ClientDeviceUserManager.GrowerFarms(user, grower, true, false), f => f.FarmID == farm.FarmID);
    }

    [Fact]
    public void UserFolderAlreadyGone_IsNoLongerListedForDeletion()
    {
        var loginDB = new LoginDB(Path.Combine(folder, "login"), null);
        // The listed path is never created, so the directory is already gone when deletion runs.
        UserDirectoryDeletion_Manager.AddFilePathToDelete(loginDB.dbinfo, Path.Combine(folder, "UserDBGone"));
        var deleter = new UserDirectoryDeleter(loginDB.dbinfo);

        deleter.DeleteAnyDirectoriesThatNeedDeleted();

        // After one deletion pass, a path that did not exist must no longer be pending.
        Assert.False(deleter.CheckIfAnyDirectoriesNeedDeleted());
    }

    [Fact]
    public void UserData_ChangedSwatMapsGeneration_IsSavedForAStoredUser()
    {
        var userData = new UserData(userDB.dbinfo) { UserID = Guid.NewGuid(), SwatMapsGeneration = "granted" };
        userData.Save();

        // Clearing to an empty string must overwrite the stored value: reading back `granted`
        // would fail the test.
        userData.SwatMapsGeneration = "";
        userData.Save();

        Assert.Equal("", new UserData(userDB.dbinfo, userData.UserID).SwatMapsGeneration);
    }

    [Fact]
    public void FarmLists_LeaveOutAnotherFarmsReports_AndAFieldRemovedFromTheFarm()
    {
        var dbinfo = userDB.dbinfo;
        var farm = new Farm_Desktop(dbinfo) { FarmName = "Home Farm" };
        farm.Save();
        var otherFarm = new Farm_Desktop(dbinfo) { FarmName = "Other Farm" };
        otherFarm.Save();
        // The only report saved belongs to the other farm, so the home farm's report list must be
        // empty.
        new SwatMapReport(dbinfo) { FarmID = otherFarm.FarmID, Description = "Other farm's report" }.Save();
        Guid keptFieldID = Guid.Empty;
        foreach (var name in new[] { "Kept", "Removed" })
        {
            var field = new Field(dbinfo) { FieldName = name };
            field.Save();
            var setting = new FarmFieldSetting_Desktop(dbinfo) { FarmID = farm.FarmID, FieldID = field.FieldID };
            setting.Save();
            // Each field gets a 2024 planting before the removal, so the removed field keeps a
            // planting that the farm's lists must still leave out.
            new CropPlanting(dbinfo) { FarmID = farm.FarmID, FieldID = field.FieldID, CropYear = 2024 }.Save();
            // Only the farm link of `Removed` is deleted; its field and planting rows stay.
            if (name == "Removed") setting.Delete(); else keptFieldID = field.FieldID;
        }

        Assert.Empty(farm.GetAllSwatMapReports());
        // Of two 2024 plantings, only the kept field's survives both the summary and the
        // planted-fields list.
        Assert.Equal(keptFieldID, Assert.Single(farm.GetCropPlantingSummariesForCropYear(2024)).FieldID);
        Assert.Equal(keptFieldID, Assert.Single(farm.FieldsPlanted(2024, false)).FieldID);
    }

    [Fact]
    public void BlendStartedUnderANewId_KeepsAFractionalPercentage()
    {
        // The blend starts under an ID not yet in the database. The value 12.5 would read back as
        // 12 or 13 if the percentage lost its fraction.
        var blend = new Blend(userDB.dbinfo, Guid.NewGuid()) { Description = "Custom blend", FertilizerPct1 = 12.5 };
        blend.Save();

        Assert.Equal(12.5, new Blend(userDB.dbinfo, blend.BlendID).FertilizerPct1);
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
        // Every entry is saved once first, so that setting `Obsolete` and saving again goes
        // through the update of an existing row.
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
        // Only Destroy notices are recorded, so the Create notices raised by the saves below are
        // ignored.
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
        // The IDs are read after saving, when each object holds the ID its row was stored under.
        var ids = new List<Guid> { weedType.WeedTypeID, weed.WeedID, severity.WeedSeverityID, stage.WeedStageID,
            herbicideGroup.HerbicideGroupID, rateUnit.HerbicideRateUnitID, insecticideGroup.InsecticideGroupID,
            category.PartCategoryID, harvestType.HarvestOperationTypeID };

        // Only the first delete's return value is checked; the others are checked through their
        // notices.
        Assert.True(weedType.Delete());
        weed.Delete(); severity.Delete(); stage.Delete(); herbicideGroup.Delete(); rateUnit.Delete();
        insecticideGroup.Delete(); category.Delete(); harvestType.Delete();

        // This guards against an unassigned ID, which would leave an empty Guid for the notice
        // comparison to match.
        Assert.DoesNotContain(Guid.Empty, ids);
        // Order matters: each type's Destroy notice must carry its own ID, in the order the
        // deletes ran.
        Assert.Equal(ids, destroyed);
    }

    /// <summary>
    /// Each row is (end, month, day, season). For example, row two sets `DateFrom` to August 1 and
    /// then picks `FallFertilizer`, which must still read back as `FallFertilizer`.
    /// </summary>
    [Theory]
    [InlineData(false, 1, 1, ProductPriceDateTypeEnum.SpringFertilizer)]
    [InlineData(false, 8, 1, ProductPriceDateTypeEnum.FallFertilizer)]
    [InlineData(true, 7, 31, ProductPriceDateTypeEnum.SpringFertilizer)]
    [InlineData(true, 12, 31, ProductPriceDateTypeEnum.FallFertilizer)]
    public void SeasonChosenForADateAlreadyOnItsBoundary_IsKept(bool end, int month, int day, ProductPriceDateTypeEnum season)
    {
        var price = new ProductPrice(userDB.dbinfo);
        // The date is assigned before the mode below, so the mode is chosen for a date already on
        // that season's boundary.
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
        // Random IDs match no stored row, so neither entry may report that it exists.
        Assert.False(new FertilityPlanBlend(userDB.dbinfo, Guid.NewGuid()).ExistsInDatabase);
        Assert.False(new FertilityPlanFieldWorkOrder(userDB.dbinfo, Guid.NewGuid()).ExistsInDatabase);
    }

    [Fact]
    public void SoilSamplingRow_SavedAgainByANewObjectWithItsID_IsUpdated()
    {
        var dbinfo = userDB.dbinfo;
        var sample = new SoilSample(dbinfo) { Notes = "first" };
        sample.Save();
        // A new object carrying an existing ID must update that row rather than add a second one,
        // so the read-back shows `second`.
        new SoilSample(dbinfo) { SoilSampleID = sample.SoilSampleID, Notes = "second" }.Save();
        Assert.Equal("second", new SoilSample(dbinfo, sample.SoilSampleID).Notes);

        var point = new FieldSoilSamplingHistory(dbinfo) { Label = "first" };
        point.Save();
        new FieldSoilSamplingHistory(dbinfo) { FieldSoilSamplingHistoryID = point.FieldSoilSamplingHistoryID, Label = "second" }.Save();
        Assert.Equal("second", new FieldSoilSamplingHistory(dbinfo, point.FieldSoilSamplingHistoryID).Label);

        var defaults = new FarmSoilSamplingDefault(dbinfo) { JsonVersion = "1" };
        defaults.Save();
        new FarmSoilSamplingDefault(dbinfo) { FarmSoilSamplingDefaultID = defaults.FarmSoilSamplingDefaultID, JsonVersion = "2" }.Save();
        Assert.Equal("2", new FarmSoilSamplingDefault(dbinfo, defaults.FarmSoilSamplingDefaultID).JsonVersion);
    }

    [Fact]
    public void SoilSampleLocations_SavedOnACommaDecimalDevice_ReadBackUnchanged()
    {
        var culture = CultureInfo.CurrentCulture;
        try
        {
            // German formatting uses a comma as the decimal separator; the `finally` block
            // restores the caller's culture so later tests are unaffected.
            CultureInfo.CurrentCulture = new CultureInfo("de-DE");
            // The collection initializer adds both points to the `Locations` list the object
            // already holds.
            var sample = new SoilTestSampleName(userDB.dbinfo) { SampleName = "A1", Locations = { new CRPointD2(-106.5, 52.1), new CRPointD2(-106.6, 52.2) } };
            sample.Save();

            var again = new SoilTestSampleName(userDB.dbinfo, sample.SoilTestSampleNameID);
            // Both points must come back in order with their fractional coordinates, as (X, Y)
            // pairs.
            Assert.Equal(new[] { (-106.5, 52.1), (-106.6, 52.2) }, again.Locations.Select(p => (p.X, p.Y)));
        }
        finally
        {
            CultureInfo.CurrentCulture = culture;
        }
    }

    [Fact]
    public void SoilPropertiesOfAFieldWithoutARow_AreSavedUnderThatField()
    {
        var field = new Field(userDB.dbinfo) { FieldName = "Home Quarter" };
        field.Save();
        // The repository works over a data context built from this test's `dbinfo`, with a null
        // logger and two null arguments.
        var repository = new FieldSoilPropertiesRepository(new CRDataContext(NullLogger<CRDataContext>.Instance, null, null, userDB.dbinfo));

        // The field has no soil properties row yet, so the object comes from the repository rather
        // than from a stored row.
        var properties = (FieldSoilProperties)repository.GetByID(field.FieldID);
        properties.Save();

        // Saving must store the row under the field's own ID, which is the key used to load it
        // here.
        Assert.True(new FieldSoilProperties(userDB.dbinfo, field.FieldID).ExistsInDatabase);
    }
}
