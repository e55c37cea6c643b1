using System.Data.SQLite;
using System.Net.Http.Json;
using CropRecordsClientDB_Standard.DependencyInjection;
using CropRecordsClientDB_Standard.FileSyncService;
using CropRecordsPCL;
using CropRecordsPCL.FileSync;
using Microsoft.AspNetCore.Builder;
using Microsoft.AspNetCore.Hosting;
using Microsoft.AspNetCore.Hosting.Server;
using Microsoft.AspNetCore.Hosting.Server.Features;
using Microsoft.AspNetCore.Mvc.Testing;
using Microsoft.Extensions.DependencyInjection;
using StandInServer;

namespace JalmeDor.Tests.FileSync;

/// <summary>
/// The file-sync service (003) as its Program builds it, on a free port, with the app-server,
/// login and S3 stand-ins on 127.0.0.1. The desktop stand-in plays the desktop program: the
/// signed-in user's local databases (the user's ServerName points at the stand-in) and file-sync
/// setup; through the program's IPC client it registers the user with the service and hands over
/// the user's token when the service asks for it over SignalR.
/// </summary>
[Collection(nameof(FileSyncServiceTests))]
public class FileSyncServiceTests : IAsyncLifetime
{
    private const string Email = "grower@example.com";

    /// <summary>
    /// Each test instance gets its own folder (GUID in "N" form, no hyphens), holding the desktop
    /// databases and the service's data home.
    /// </summary>
    private readonly string _folder = Path.Combine(Path.GetTempPath(), "jalmedor-filesync-" + Guid.NewGuid().ToString("N"));
    private WebApplication _standIn;
    private WebApplicationFactory<JalmeDorWindowsService.Program> _service;
    private DesktopStandIn.DesktopStandIn _desktop;
    private FileSyncService_IPCClient_WebAPI _desktopClient;

    public async Task InitializeAsync()
    {
        Directory.CreateDirectory(_folder);
        // FileSyncConfig.xml, where the service keeps its registered users, lives under LocalApplicationData.
        Environment.SetEnvironmentVariable("XDG_DATA_HOME", Directory.CreateDirectory(Path.Combine(_folder, "share")).FullName);
        // Port 0 lets the OS choose a free port; Urls.First() reads back the address actually
        // bound.
        _standIn = await StandIn.StartAsync("http://127.0.0.1:0");
        var standInUrl = _standIn.Urls.First();

        _desktop = new DesktopStandIn.DesktopStandIn(standInUrl, _folder);
        Assert.True(await _desktop.SignIn(Email, new OtpTypingLauncher { StandIn = _standIn.Services.GetRequiredService<LoginStandIn>() }));
        _desktop.SetUpUser(Email);
        await _desktop.SetUpFileSync();

        _service = new WebApplicationFactory<JalmeDorWindowsService.Program>()
            .WithWebHostBuilder(b => b.UseSetting("JalmeDorLoginConfig:Authority", standInUrl).UseUrls("http://127.0.0.1:0"));
        // Kestrel gives the service a real socket that the IPC client's own HTTP and SignalR
        // connections can reach; it is set before StartServer.
        _service.UseKestrel();
        _service.StartServer();
        // The base URL is static and shared by every client instance, so it is set before the
        // client below is constructed.
        FileSyncService_IPCClient_WebAPI.BaseFileSyncServiceURL = _service.Services.GetRequiredService<IServer>()
            .Features.Get<IServerAddressesFeature>().Addresses.First();

        _desktopClient = new FileSyncService_IPCClient_WebAPI(_desktop.LoginSettings);
        // Start comes before Connect; the service later asks the connected client for the user's
        // token.
        await _desktopClient.Start();
        await _desktopClient.Connect();
    }

    public async Task DisposeAsync()
    {
        // Null-conditional because InitializeAsync may have failed before the client was created.
        _desktopClient?.Dispose();
        if (_service != null) await _service.DisposeAsync();
        await _standIn.DisposeAsync();
        // Pooled SQLite connections keep the database files open, so pools are cleared before the
        // folder delete; a delete that still fails with IOException is ignored.
        SQLiteConnection.ClearAllPools();
        try { Directory.Delete(_folder, true); } catch (IOException) { }
        Environment.SetEnvironmentVariable("XDG_DATA_HOME", null);
    }

    [Fact]
    public async Task AFolderSentToTheServiceIsUploaded()
    {
        Assert.True(await new HttpClient().GetFromJsonAsync<bool>(FileSyncService_IPCClient_WebAPI.BaseFileSyncServiceURL + "/SimpleIPC/IsAlive"));
        // The user must be registered before syncing starts. Waiting until
        // lastSyncCompletedTimeStamp passes DateTime.MinValue means one full sync has finished,
        // which is when the "Farm Files" folder is checked to exist.
        await _desktopClient.RegisterIPCClient(_desktop.User.ClientDeviceID, _desktop.User.ClientDeviceUserID, _desktop.LocalApplicationData);
        await _desktopClient.StartSynching(_desktop.User.ClientDeviceUserID);
        await WaitUntil(async () => (await _desktopClient.GetStatuses(_desktop.User.ClientDeviceUserID))?.FirstOrDefault()?.lastSyncCompletedTimeStamp > DateTime.MinValue);

        var farmFiles = Path.Combine(_desktop.FileSyncFolder, "Farm Files");
        Assert.True(Directory.Exists(farmFiles));
        await File.WriteAllTextAsync(Path.Combine(farmFiles, "yield 2024.csv"), "field,bu/ac\nHome Quarter,52\n");
        await File.WriteAllTextAsync(Path.Combine(farmFiles, "notes.txt"), "sprayed on the 3rd");

        // The two files are written after that first sync, so only this explicit request sends
        // them; two files should become two S3 objects.
        await _desktopClient.FileSyncDirectoryOrFile(farmFiles);

        var s3 = _standIn.Services.GetRequiredService<S3StandIn>();
        await WaitUntil(() => Task.FromResult(s3.Objects.Count == 2));
        Assert.Contains(s3.Objects.Values, o => System.Text.Encoding.UTF8.GetString(o) == "sprayed on the 3rd");
        var histories = _standIn.Services.GetRequiredService<FileSyncStandIn>().Histories;
        Assert.Contains(histories, h => h.FileName == "yield 2024.csv");
    }

    [Fact]
    public async Task ASyncStoppedAsItStarts_EndsStopped()
    {
        // The sync client is built straight from the user's DI setup rather than through the
        // service.
        var client = FileSyncGlobalDependencyInjection.SetupDependencyInjectionForClientDeviceUser(_desktop.User).GetRequiredService<CRFileSyncClient>();
        await client.Setup(null);
        var stop = new CancellationTokenSource();
        // The token is cancelled before StartFileSync is called, so the sync is stopped as it
        // starts.
        stop.Cancel();

        await client.StartFileSync(null, stop);

        Assert.Equal(FileSyncStage.Stopped, client.FileSyncStatus.FileSyncStage);
    }

    [Fact]
    public async Task ASignInRequestIsClaimedOnceAndCompletedWithTheToken()
    {
        var request = new JalmeDorLoginRequest { ServerName = _desktop.User.ServerName, UserName = Email };
        // The request is put straight into the coordinator, skipping the SignalR ask, so that the
        // claim and complete calls can be tested alone.
        _service.Services.GetRequiredService<JalmeDorLoginRequestCoordinator>().Requests.TryAdd(request.JalmeDorLoginRequestID, request);

        var claimed = await _desktopClient.ClaimJalmeDorLoginRequest(request.JalmeDorLoginRequestID);
        // A second claim of the same ID must fail; only the first claimant gets the user name.
        var claimedAgain = await _desktopClient.ClaimJalmeDorLoginRequest(request.JalmeDorLoginRequestID);
        var completed = await _desktopClient.CompleteJalmeDorLoginRequest(request.JalmeDorLoginRequestID, "the token");

        Assert.True(claimed.Success);
        Assert.Equal(Email, claimed.UserName);
        Assert.False(claimedAgain.Success);
        Assert.True(completed.Success);
        // WaitForCompletion returns true once the completion has delivered the token, within 5
        // seconds.
        Assert.True(await request.WaitForCompletion(TimeSpan.FromSeconds(5), CancellationToken.None));
        Assert.Equal("the token", request.Token);
    }

    private static async Task WaitUntil(Func<Task<bool>> condition)
    {
        // Polls every 250 ms for up to 60 s (about 240 tries), then fails with "timed out".
        var deadline = DateTime.UtcNow.AddSeconds(60);
        while (!await condition())
        {
            Assert.True(DateTime.UtcNow < deadline, "timed out");
            await Task.Delay(250);
        }
    }

    /// <summary>
    /// Plays the user in the OTP window: asks for the OTP and types what the stand-in sent.
    /// </summary>
    private class OtpTypingLauncher : IJalmeDorLoginLauncher
    {
        public LoginStandIn StandIn { get; set; }

        public async Task<bool> Login(JalmeDorLoginLauncherArgs args)
        {
            if (!await args.JalmeDorLogin.RequestOtp(args.UserName))
                return false;

            return await args.JalmeDorLogin.ExchangeOtpForAccessToken(args.UserName, StandIn.OtpFor(args.UserName));
        }
    }
}

/// <summary>
/// The file-sync tests point LocalApplicationData (XDG_DATA_HOME) at their own folder, so they run
/// alone.
/// </summary>
[CollectionDefinition(nameof(FileSyncServiceTests), DisableParallelization = true)]
public class FileSyncServiceTestsCollection
{
}
