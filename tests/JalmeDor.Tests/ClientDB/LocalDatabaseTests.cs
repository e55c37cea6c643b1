using System;
using System.Data.SQLite;
using System.IO;
using CropRecordsClientDB;

namespace JalmeDor.Tests.ClientDB;

/// <summary>
/// The local database through the program's own code: UserDB creates a new file, rows are saved
/// and read back, and the managers' write-access rule refuses who it should.
/// </summary>
public class LocalDatabaseTests : IDisposable
{
    readonly string folder = Path.Combine(Path.GetTempPath(), "jalmedor-clientdb-" + Guid.NewGuid().ToString("N"));
    readonly UserDB userDB;

    public LocalDatabaseTests()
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
    public void NewDatabase_FarmAndField_AreSavedAndReadBackThroughTheManagers()
    {
        var dbinfo = userDB.dbinfo;
        var farm = new Farm_Desktop(dbinfo) { FarmName = "North Farm" };
        Assert.True(farm.Save());
        var field = new Field(dbinfo) { FieldName = "Home Quarter" };
        Assert.True(field.Save());
        var setting = new FarmFieldSetting_Desktop(dbinfo) { FarmID = farm.FarmID, FieldID = field.FieldID };
        Assert.True(setting.Save());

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
        dbinfo.CREventSource.StorageLocation_Event += (source, args) => notices.Add(args);
        var farm = new Farm_Desktop(dbinfo) { FarmName = "Bin Farm" };
        farm.Save();

        // As Farm Inventory's Add Storage Location does: the farm link first, then the bin with the same id.
        var link = new FarmStorageLocation(dbinfo) { FarmID = farm.FarmID, Active = true, StorageLocationID = Guid.NewGuid() };
        link.Save();
        var bin = new StorageLocation(dbinfo) { StorageLocationID = link.StorageLocationID, StorageLocationName = "New Bin", StorageLocationType = "Bin" };
        bin.Save();
        Assert.Equal(bin.StorageLocationID, Assert.Single(farm.StorageLocations()).StorageLocationID);

        bin.StorageLocationName = "Hopper 2";
        bin.Save();
        bin.Delete();
        Assert.Equal(new[] { CREventTypeVerb.Create, CREventTypeVerb.Update, CREventTypeVerb.Destroy }, notices.Select(n => n.EventTypeVerb));
        Assert.All(notices, n => Assert.Equal(bin.StorageLocationID, n.StorageLocationID));
    }

    [Fact]
    public void LocalSave_QueuesARevisionForSync()
    {
        var farm = new Farm_Desktop(userDB.dbinfo) { FarmName = "Sync Farm" };
        farm.Save();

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

        Assert.False(farm.UserHasWriteAccess(contact));

        var farmContact = new FarmContact(dbinfo) { FarmID = farm.FarmID, ContactID = contact.ContactID, IsSprayOperator = true };
        farmContact.Save();
        Assert.False(farm.UserHasWriteAccess(contact));

        farmContact.IsFarmer = true;
        farmContact.Save();
        Assert.True(farm.UserHasWriteAccess(contact));
    }

    [Fact]
    public void UserData_ChangedSwatMapsGeneration_IsSavedForAStoredUser()
    {
        var userData = new UserData(userDB.dbinfo) { UserID = Guid.NewGuid(), SwatMapsGeneration = "granted" };
        userData.Save();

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
        new SwatMapReport(dbinfo) { FarmID = otherFarm.FarmID, Description = "Other farm's report" }.Save();
        Guid keptFieldID = Guid.Empty;
        foreach (var name in new[] { "Kept", "Removed" })
        {
            var field = new Field(dbinfo) { FieldName = name };
            field.Save();
            var setting = new FarmFieldSetting_Desktop(dbinfo) { FarmID = farm.FarmID, FieldID = field.FieldID };
            setting.Save();
            new CropPlanting(dbinfo) { FarmID = farm.FarmID, FieldID = field.FieldID, CropYear = 2024 }.Save();
            if (name == "Removed") setting.Delete(); else keptFieldID = field.FieldID;
        }

        Assert.Empty(farm.GetAllSwatMapReports());
        Assert.Equal(keptFieldID, Assert.Single(farm.GetCropPlantingSummariesForCropYear(2024)).FieldID);
        Assert.Equal(keptFieldID, Assert.Single(farm.FieldsPlanted(2024, false)).FieldID);
    }

    [Fact]
    public void BlendStartedUnderANewId_KeepsAFractionalPercentage()
    {
        var blend = new Blend(userDB.dbinfo, Guid.NewGuid()) { Description = "Custom blend", FertilizerPct1 = 12.5 };
        blend.Save();

        Assert.Equal(12.5, new Blend(userDB.dbinfo, blend.BlendID).FertilizerPct1);
    }
}
