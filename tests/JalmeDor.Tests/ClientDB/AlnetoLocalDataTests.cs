/*
 * Each test instance gets its own SQLite user database in a uniquely named temporary folder. The
 * test saves farms, fields and field regions through the program's desktop model classes, then
 * reads them back through CompanyAsyncRepository_Desktop and AlnetoFieldInfoLoader over a
 * CRDataContext built on the same dbinfo. Dispose clears SQLite's connection pools before deleting
 * the folder, so no pooled connection still holds the database file.
 */
using System;
using System.Data.SQLite;
using System.IO;
using CropRecordsClientDB;
using CropRecordsPCL.Alneto;
using CropRecordsPCL.Models;
using Microsoft.Extensions.Logging.Abstractions;

namespace JalmeDor.Tests.ClientDB;

/// <summary>
/// The Alneto export's reads of the local database: a grower's farms are the farms it owns, and a
/// field's bound is its field border, never a temporary one.
/// </summary>
public class AlnetoLocalDataTests : IDisposable
{
    /// <summary>
    /// A new GUID in the folder name keeps each test's database apart, since xUnit builds a new
    /// class instance for every test.
    /// </summary>
    readonly string folder = Path.Combine(Path.GetTempPath(), "jalmedor-alneto-" + Guid.NewGuid().ToString("N"));
    readonly DBInfo dbinfo;
    readonly CRDataContext dataContext;

    public AlnetoLocalDataTests()
    {
        Directory.CreateDirectory(folder);
        dbinfo = new UserDB(Path.Combine(folder, "user.db"), null).dbinfo;
        // Fresh user and device IDs are set on dbinfo before any record is saved with it or the
        // data context is built from it.
        dbinfo.UserID = Guid.NewGuid();
        dbinfo.ClientDeviceID = Guid.NewGuid();
        dataContext = new CRDataContext(NullLogger<CRDataContext>.Instance, null, null, dbinfo);
    }

    public void Dispose()
    {
        SQLiteConnection.ClearAllPools();
        // Only IOException is swallowed, so a folder that can't be removed doesn't fail a test
        // that otherwise passed.
        try { Directory.Delete(folder, true); } catch (IOException) { }
    }

    [Fact]
    public async Task GrowerFarms_AreTheFarmsItOwns_NotDeletedOnesOrAnotherGrowers()
    {
        var grower = Guid.NewGuid();
        var owned = new Farm_Desktop(dbinfo) { FarmName = "Owned", OwnedByCompanyID = grower };
        owned.Save();
        var deleted = new Farm_Desktop(dbinfo) { FarmName = "Deleted", OwnedByCompanyID = grower };
        deleted.Save();
        // The farm is saved and then deleted, so the repository has to skip deleted rows, not just
        // never see them.
        deleted.Delete();
        new Farm_Desktop(dbinfo) { FarmName = "Other", OwnedByCompanyID = Guid.NewGuid() }.Save();

        ICompanyAsyncRepository repository = new CompanyAsyncRepository_Desktop(dataContext);
        var farms = await repository.CompanyFarmsAsync(grower);

        // Comparing the whole sequence proves both exclusions at once: the owned farm's ID appears
        // exactly once and nothing else does.
        Assert.Equal(new[] { owned.FarmID }, farms.Select(f => f.FarmID));
    }

    [Fact]
    public async Task FieldInfo_BoundIsTheFieldBorder_NotTheTemporaryOne()
    {
        var farm = new Farm_Desktop(dbinfo) { FarmName = "North Farm", Country = "Canada" };
        farm.Save();
        var field = new Field(dbinfo) { FieldName = "Home Quarter" };
        field.Save();
        // The temporary border uses only 7s and 8s, so any of it leaking into FieldBound shows up
        // as a "7".
        new FieldRegion(dbinfo) { FieldID = field.FieldID, FieldRegionType = "Temporary Field Border", Shape = "MULTIPOLYGON (((7 7, 8 7, 8 8, 7 7)))" }.Save();
        var loader = new AlnetoFieldInfoLoader(new FieldRegionAsyncRepository_Desktop(dataContext));

        var withoutBorder = await loader.Load(farm, field);
        new FieldRegion(dbinfo) { FieldID = field.FieldID, FieldRegionType = "Field Border", Shape = "MULTIPOLYGON (((1 1, 2 1, 2 2, 1 1)))" }.Save();
        var withBorder = await loader.Load(farm, field);

        Assert.DoesNotContain("7", withoutBorder.FieldBound);
        // Spaces are stripped so the check doesn't depend on how the coordinate pair is spaced in
        // FieldBound.
        Assert.Contains("[1.0,1.0]", withBorder.FieldBound.Replace(" ", ""));
        Assert.DoesNotContain("7", withBorder.FieldBound);
        // The country name comes from the farm passed to Load.
        Assert.Equal("Canada", withBorder.CountryName);
    }
}
