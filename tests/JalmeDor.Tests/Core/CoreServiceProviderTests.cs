using CropRecordsClientDB;
using CropRecordsClientDB.Files;
using CropRecordsClientDB_Standard;
using CropRecordsClientDB_Standard.FileSyncService;
using CropRecordsPCL;
using CropRecordsPCL.FileSync;
using CropRecordsPCL.Helper.MessageBox;
using CropRecordsPCL.Models;
using CropRecordsPCL.ServerConnection;
using CropRecordsPCL.SwatMaps.WorkFlow.LayerPrep.StandAlone;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Extensions.Logging;

namespace JalmeDor.Tests.Core;

public class CoreServiceProviderTests : IDisposable
{
    readonly string folder = Path.Combine(Path.GetTempPath(), "jalmedor-core-" + Guid.NewGuid().ToString("N"));

    public void Dispose()
    {
        System.Data.SQLite.SQLiteConnection.ClearAllPools();
        try { Directory.Delete(folder, true); } catch (IOException) { }
    }

    /// <summary>
    /// Every service type the core registers resolves, so each registered class has an
    /// implementation for every constructor dependency.
    /// </summary>
    [Fact]
    public void EveryRegisteredCoreServiceResolves()
    {
        var services = new ServiceCollection();
        services.AddNLogLogger();
        AddWhatTheProgramSupplies(services, folder);
        var before = services.Count;
        services.RegisterDIForCropRecordsCore();

        var registeredTypes = services.Skip(before)
            .Select(d => d.ServiceType)
            .Where(t => !t.ContainsGenericParameters)
            .Distinct()
            .ToList();
        using var provider = services.BuildServiceProvider();

        var failures = new List<string>();
        foreach (var type in registeredTypes)
        {
            try
            {
                provider.GetRequiredService(type);
            }
            catch (Exception e)
            {
                failures.Add($"{type.FullName}: {e.Message}");
            }
        }

        Assert.NotEmpty(registeredTypes);
        Assert.True(failures.Count == 0, string.Join(Environment.NewLine, failures));
    }

    /// <summary>
    /// What the program itself puts in beside the scan once a user has signed in: the user's
    /// databases, the user and its server connection, file access, the file sync state and the
    /// message box (the stand-alone one that answers yes). The user's folder and databases are
    /// made by the program's own code under the login store's folder.
    /// </summary>
    internal static void AddWhatTheProgramSupplies(IServiceCollection services, string folder)
    {
        var loginDB = new LoginDB(folder, null);
        var user = new ClientDeviceUser(loginDB.dbinfo, new ClientDeviceUserLoginSettings { JalmeDorLoginFactory = null })
        {
            ClientDeviceUserID = Guid.NewGuid(),
            ClientDeviceID = Guid.NewGuid(),
        };
        var dataContext = user.CRDataContext();

        services.AddSingleton(dataContext);
        services.AddSingleton(dataContext.UserDBInfo);
        services.AddSingleton(user);
        services.AddSingleton<IClientDeviceUser>(user);
        services.AddSingleton(_ => user.GetSRServerConnection());
        services.AddSingleton<ICRIO, CRIO>();
        services.AddSingleton(sp => new CRHttpWrapper(sp.GetRequiredService<ILogger<CRHttpWrapper>>(), sp.GetRequiredService<ICRIO>()));
        services.AddSingleton(FileSyncGlobalStatic.FileSyncGlobal);
        services.AddSingleton(new CRFileSyncClientOptions { ClientType = CRFileSyncClientType.Windows64 });
        services.AddSingleton(new FileSyncStatusStruct(false));
        services.AddSingleton<JalmeDorLoginRequestCoordinator>();
        services.AddSingleton<IMessageBoxWrapper, MessageBoxWrapper_AnswerYes>();
    }
}
