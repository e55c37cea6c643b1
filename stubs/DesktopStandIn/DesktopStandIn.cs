// Stand-in for the desktop program's part in the file sync (013 is a WPF program and does not run
// here): the user signs in (the OTP window: the one-time password is typed on the console), the
// signed-in user's local databases, the file-sync setup as its setup view makes it ("Everything"),
// the registration with the file-sync service and the first sync, and the answers to the service's
// sign-in requests (JalmeDorLoginRequired over SignalR). It runs the program's own classes.
// Run: dotnet run --project stubs/DesktopStandIn -- <server> <e-mail> <folder>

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
using Microsoft.Extensions.DependencyInjection;

namespace DesktopStandIn;

public class DesktopStandIn
{
    public ClientDeviceUserLoginSettings LoginSettings { get; }
    public ClientDeviceUser User { get; private set; }
    public string LocalApplicationData { get; }
    public string FileSyncFolder { get; }

    private readonly string _server;
    private readonly string _folder;

    /// <summary>
    /// server: the app server's name, whose login server is the same address; folder: where the
    /// user's local data and the file-sync folder go.
    /// </summary>
    public DesktopStandIn(string server, string folder)
    {
        _server = server;
        _folder = folder;
        LocalApplicationData = Path.Combine(folder, "LocalApplicationData");
        FileSyncFolder = Path.Combine(folder, "FileSync");
        LoginSettings = new ClientDeviceUserLoginSettings { JalmeDorLoginFactory = new LoginFactory(server) };
    }

    public static async Task Main(string[] args)
    {
        var desktop = new DesktopStandIn(args[0], Path.GetFullPath(args[2]));
        if (!await desktop.SignIn(args[1], new OtpFromConsole()))
        {
            Console.WriteLine("Sign-in refused");
            return;
        }

        desktop.SetUpUser(args[1]);
        await desktop.SetUpFileSync();

        var client = new FileSyncService_IPCClient_WebAPI(desktop.LoginSettings);
        await client.Start();
        await client.Connect();
        // As the setup view: the folder must not be another sync's; "error" while the service is not up.
        while (await client.CheckIfFileSyncDirectoryUsed(desktop.FileSyncFolder) == "error")
            await Task.Delay(2000);
        await client.RegisterIPCClient(desktop.User.ClientDeviceID, desktop.User.ClientDeviceUserID, desktop.LocalApplicationData);
        await client.StartSynching(desktop.User.ClientDeviceUserID);
        Console.WriteLine($"Registered with the file-sync service; the synced folder is {Path.Combine(desktop.FileSyncFolder, "Farm Files")}. Press Enter to stop.");
        Console.ReadLine();
    }

    /// <summary>
    /// Signs in against the login server (the token is kept in memory for the sign-in requests).
    /// </summary>
    public async Task<bool> SignIn(string email, IJalmeDorLoginLauncher otpWindow)
    {
        var login = LoginSettings.JalmeDorLoginFactory.CreateJalmeDorLogin(
            new JalmeDorLoginArgs { ServerName = _server, JalmeDorLoginLauncher = otpWindow }, null);
        return await login.GetToken(new GetTokenArgs { UserName = email }) != "";
    }

    /// <summary>
    /// The device settings, login and user databases with the signed-in user and its contact.
    /// </summary>
    public void SetUpUser(string email)
    {
        var deviceSettings = new DeviceSettingsDB(LocalApplicationData);
        deviceSettings.Load();
        deviceSettings.SolutionFolder = Path.Combine(_folder, "Solution");
        var loginDB = new LoginDB(deviceSettings.SolutionFolder, null);

        User = new ClientDeviceUser(loginDB.dbinfo, LoginSettings)
        {
            ServerName = _server,
            UserName = email,
            UserID = Guid.NewGuid(),
            ContactID = Guid.NewGuid(),
            ClientDeviceID = Guid.NewGuid()
        };
        User.ClientDeviceUserID = User.ClientDeviceID;
        User.Initialized = true;
        User.Save();
        new Contact(User.dbinfo) { ContactID = User.ContactID, FirstName = email }.Save();
    }

    /// <summary>
    /// As the file-sync setup view does it: the sync folder with its cache inside, "Everything"
    /// filters and the ModData exclusion.
    /// </summary>
    public async Task SetUpFileSync()
    {
        var provider = FileSyncGlobalDependencyInjection.SetupDependencyInjectionForClientDeviceUser(User);
        var fileSyncClient = provider.GetRequiredService<CRFileSyncClient>();
        await fileSyncClient.Setup(null);
        await fileSyncClient.SetupFileSync(Path.Combine(FileSyncFolder, "FileSyncCache"), new FilePathApp(""),
            new FilePathApp(FileSyncFolder), false, 60, 2, 2, new List<string>(), "All");
        var filters = provider.GetRequiredService<IFileSyncFileFilterRepository>();
        await filters.CreateDownloadEverythingFilters();
        await filters.CreateExcludeModDataFilters();
    }

    /// <summary>
    /// The program's login for the local login config, its Authority at the server; tokens in memory.
    /// </summary>
    private class LoginFactory : IJalmeDorLoginFactory
    {
        private readonly string _authority;
        private readonly MELLAREXTokenCache _tokenCache = new SRTokenCacheInMemory();

        public LoginFactory(string authority)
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

    /// <summary>
    /// The OTP window: sends the OTP and reads what the user types.
    /// </summary>
    private class OtpFromConsole : IJalmeDorLoginLauncher
    {
        public async Task<bool> Login(JalmeDorLoginLauncherArgs args)
        {
            if (!await args.JalmeDorLogin.RequestOtp(args.UserName))
                return false;

            Console.Write($"One-time password sent for {args.UserName}: ");
            return await args.JalmeDorLogin.ExchangeOtpForAccessToken(args.UserName, Console.ReadLine()?.Trim());
        }
    }
}
