using System;
using System.Data.SQLite;
using System.IO;
using CropRecordsClientDB;
using Microsoft.Extensions.Logging.Abstractions;

namespace JalmeDor.Tests.ClientDB;

/// <summary>
/// Soil and tissue test records in the local database: soil sampling rows, test field areas and
/// a field's soil properties, saved and read back through the program's own classes.
/// </summary>
public class SoilTestRecordsTests : IDisposable
{
    readonly string folder = Path.Combine(Path.GetTempPath(), "jalmedor-soiltests-" + Guid.NewGuid().ToString("N"));
    readonly UserDB userDB;

    public SoilTestRecordsTests()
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
    public void SoilSamplingRow_SavedAgainByANewObjectWithItsID_IsUpdated()
    {
        var dbinfo = userDB.dbinfo;
        var sample = new SoilSample(dbinfo) { Notes = "first" };
        sample.Save();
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
    public void SoilPropertiesOfAFieldWithoutARow_AreSavedUnderThatField()
    {
        var field = new Field(userDB.dbinfo) { FieldName = "Home Quarter" };
        field.Save();
        var repository = new FieldSoilPropertiesRepository(new CRDataContext(NullLogger<CRDataContext>.Instance, null, null, userDB.dbinfo));

        var properties = (FieldSoilProperties)repository.GetByID(field.FieldID);
        properties.Save();

        Assert.True(new FieldSoilProperties(userDB.dbinfo, field.FieldID).ExistsInDatabase);
    }
}
