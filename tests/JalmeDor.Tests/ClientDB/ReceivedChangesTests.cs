using System;
using System.Collections.Concurrent;
using System.Data.SQLite;
using System.IO;
using CropRecordsClientDB;
using CropRecordsPCL;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Extensions.Logging.Abstractions;
using Newtonsoft.Json;

namespace JalmeDor.Tests.ClientDB;

/// <summary>
/// Changes received from the server, applied to a new local database as the get-changes thread
/// does: ClientDeviceUser_Sync.ProcessChanges with the core's received-object factories from DI.
/// </summary>
public class ReceivedChangesTests : IDisposable
{
    readonly string folder = Path.Combine(Path.GetTempPath(), "jalmedor-received-" + Guid.NewGuid().ToString("N"));

    public void Dispose()
    {
        SQLiteConnection.ClearAllPools();
        try { Directory.Delete(folder, true); } catch (IOException) { }
    }

    static string Change(string objectType, bool deleted, object data) => JsonConvert.SerializeObject(new
    {
        Version = new { ObjectType = objectType, ObjectVersion = 1, UserID = Guid.NewGuid(), ClientDeviceID = Guid.NewGuid(), DateChanged = 0, PreviousDateChanged = 0, Deleted = deleted },
        VersionedObject = data,
    });

    [Fact]
    public void DeletedVRCalcAndBatch_AreStoredAsDeleted()
    {
        Directory.CreateDirectory(folder);
        var user = new ClientDeviceUser(new DBInfo { DBUserDirectory = folder }, null) { ClientDeviceUserID = Guid.NewGuid() };
        var services = new ServiceCollection();
        services.AddLogging();
        services.RegisterDIForCropRecordsCore();
        using var provider = services.BuildServiceProvider();
        var sync = new ClientDeviceUser_Sync(NullLogger<ClientDeviceUser_Sync>.Instance, user, null, provider, provider.GetRequiredService<SyncObjectFactory>());
        Guid calcID = Guid.NewGuid(), batchID = Guid.NewGuid();

        Assert.True(sync.ProcessChanges(new ConcurrentQueue<string>(), new List<string>
        {
            Change("vrcalc", true, new { VRCalcID = calcID, VRCalcBatchID = batchID, Description = "Canola P" }),
            Change("vrcalcbatch", true, new { VRCalcBatchID = batchID, Description = "Spring batch" }),
        }));

        Assert.True(new VRCalc(user.dbinfo, calcID).Deleted);
        Assert.True(new VRCalcBatch(user.dbinfo, batchID).Deleted);
    }
}
