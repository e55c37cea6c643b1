using System.Data.SQLite;
using System.Net.Http.Json;
using CropRecordsClientDB;
using CropRecordsClientDB_Standard.DependencyInjection;
using CropRecordsClientDB_Standard.FileSyncService;
using CropRecordsPCL;
using CropRecordsPCL.FileSync;
using CropRecordsPCL.Models;
using CropRecordsPCL.Models.FileSync;
using JaldaRen.JalmeDorLogins;
using JalmeDor.Core;
using JalmeDor.Core.Login;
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
/// login and S3 stand-ins on 127.0.0.1. The test plays the desktop program: it keeps the signed-in
/// user's local databases (the user's ServerName points at the stand-in), registers the user with
/// the service and hands over the user's token when the service asks for it over SignalR.
/// </summary>
public class FileSyncServiceTests : IAsyncLifetime
{
    private const string Email = "grower@example.com";

    private readonly string _folder = Path.Combine(Path.GetTempPath(), "jalmedor-filesync-" + Guid.NewGuid().ToString("N"));
    private WebApplication _standIn;
    private WebApplicationFactory<JalmeDorWindowsService.Program> _service;
    private FileSyncService_IPCClient_WebAPI _desktop;
    private ClientDeviceUser _user;
    private string _localApplicationData;

    public async Task InitializeAsync()
    {
        Directory.CreateDirectory(_folder);
        // FileSyncConfig.xml, where the service keeps its registered users, lives under LocalApplicationData.
        Environment.SetEnvironmentVariable("XDG_DATA_HOME", Directory.CreateDirectory(Path.Combine(_folder, "share")).FullName);
        _standIn = await StandIn.StartAsync("http://127.0.0.1:0");
        var standInUrl = _standIn.Urls.First();

        var loginSettings = new ClientDeviceUserLoginSettings { JalmeDorLoginFactory = new StandInLoginFactory(standInUrl) };
        await SignIn(loginSettings, standInUrl);
        SetUpTheDesktopUser(loginSettings, standInUrl);
        await SetUpFileSync();

        _service = new WebApplicationFactory<JalmeDorWindowsService.Program>()
            .WithWebHostBuilder(b => b.UseSetting("JalmeDorLoginConfig:Authority", standInUrl));
        _service.UseKestrel(0);
        _service.StartServer();
        FileSyncService_IPCClient_WebAPI.BaseFileSyncServiceURL = _service.Services.GetRequiredService<IServer>()
            .Features.Get<IServerAddressesFeature>().Addresses.First();

        _desktop = new FileSyncService_IPCClient_WebAPI(loginSettings);
        await _desktop.Start();
        await _desktop.Connect();
    }

    public async Task DisposeAsync()
    {
        _desktop?.Dispose();
        if (_service != null) await _service.DisposeAsync();
        await _standIn.DisposeAsync();
        SQLiteConnection.ClearAllPools();
        try { Directory.Delete(_folder, true); } catch (IOException) { }
    }

    /// <summary>
    /// The desktop user signs in against the login stand-in; the token is kept in the factory's cache.
    /// </summary>
    private async Task SignIn(ClientDeviceUserLoginSettings loginSettings, string standInUrl)
    {
        var launcher = new OtpTypingLauncher { StandIn = _standIn.Services.GetRequiredService<LoginStandIn>() };
        var login = loginSettings.JalmeDorLoginFactory.CreateJalmeDorLogin(
            new JalmeDorLoginArgs { ServerName = standInUrl, JalmeDorLoginLauncher = launcher }, null);
        Assert.NotEqual("", await login.GetToken(new GetTokenArgs { UserName = Email }));
    }

    private void SetUpTheDesktopUser(ClientDeviceUserLoginSettings loginSettings, string standInUrl)
    {
        _localApplicationData = Path.Combine(_folder, "appdata");
        var deviceSettings = new DeviceSettingsDB(_localApplicationData);
        deviceSettings.Load();
        deviceSettings.SolutionFolder = Path.Combine(_folder, "solution");
        var loginDB = new LoginDB(deviceSettings.SolutionFolder, null);

        _user = new ClientDeviceUser(loginDB.dbinfo, loginSettings)
        {
            ServerName = standInUrl,
            UserName = Email,
            UserID = Guid.NewGuid(),
            ContactID = Guid.NewGuid(),
            ClientDeviceID = Guid.NewGuid()
        };
        _user.ClientDeviceUserID = _user.ClientDeviceID;
        _user.Initialized = true;
        _user.Save();
        new Contact(_user.dbinfo) { ContactID = _user.ContactID, FirstName = "Ann", LastName = "Grower" }.Save();
    }

    /// <summary>
    /// As the desktop's file-sync setup does it: the sync folder with its cache inside, "Everything"
    /// filters and the ModData exclusion.
    /// </summary>
    private async Task SetUpFileSync()
    {
        var provider = FileSyncGlobalDependencyInjection.SetupDependencyInjectionForClientDeviceUser(_user);
        var fileSyncClient = provider.GetRequiredService<CRFileSyncClient>();
        await fileSyncClient.Setup(null);
        var root = Path.Combine(_folder, "FileSync");
        Assert.True(await fileSyncClient.SetupFileSync(Path.Combine(root, "FileSyncCache"), new FilePathApp(""), new FilePathApp(root),
            false, 60, 2, 2, new List<string>(), "All"));
        var filters = provider.GetRequiredService<IFileSyncFileFilterRepository>();
        await filters.CreateDownloadEverythingFilters();
        await filters.CreateExcludeModDataFilters();
    }

    [Fact]
    public async Task AFolderSentToTheServiceIsUploaded()
    {
        await _desktop.RegisterIPCClient(_user.ClientDeviceID, _user.ClientDeviceUserID, _localApplicationData);
        await _desktop.StartSynching(_user.ClientDeviceUserID);
        await WaitUntil(async () => (await _desktop.GetStatuses(_user.ClientDeviceUserID))?.FirstOrDefault()?.lastSyncCompletedTimeStamp > DateTime.MinValue);

        var farmFiles = Path.Combine(_folder, "FileSync", "Farm Files");
        Assert.True(Directory.Exists(farmFiles));
        await File.WriteAllTextAsync(Path.Combine(farmFiles, "yield 2024.csv"), "field,bu/ac\nHome Quarter,52\n");
        await File.WriteAllTextAsync(Path.Combine(farmFiles, "notes.txt"), "sprayed on the 3rd");

        await _desktop.FileSyncDirectoryOrFile(farmFiles);

        var s3 = _standIn.Services.GetRequiredService<S3StandIn>();
        await WaitUntil(() => Task.FromResult(s3.Objects.Count == 2));
        Assert.Contains(s3.Objects.Values, o => System.Text.Encoding.UTF8.GetString(o) == "sprayed on the 3rd");
        var histories = _standIn.Services.GetRequiredService<FileSyncStandIn>().Histories;
        Assert.Contains(histories, h => h.FileName == "yield 2024.csv");
    }

    private static async Task WaitUntil(Func<Task<bool>> condition)
    {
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

    /// <summary>
    /// The program's login factory for the local login config, its Authority at the login stand-in;
    /// tokens are kept in memory.
    /// </summary>
    private class StandInLoginFactory : IJalmeDorLoginFactory
    {
        private readonly string _authority;
        private readonly MELLAREXTokenCache _tokenCache = new SRTokenCacheInMemory();

        public StandInLoginFactory(string authority)
        {
            _authority = authority;
        }

        public ILoginTokenProvider CreateJalmeDorLogin(JalmeDorLoginArgs jalmeDorLoginArgs, MELLAREXTokenCache tokenCache)
        {
            var config = JalmeDorLoginConfig_Factory.GetJalmeDorLoginConfig(DeploymentEnvironments.Local);
            config.Authority = _authority;
            var tokenProvider = new JalmeDorTokenProvider(new JalmeDorLoginServerConnection(config), config, _tokenCache);
            return new JalmeDorLogin(jalmeDorLoginArgs, tokenProvider, null);
        }
    }
}
