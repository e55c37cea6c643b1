/*
 * Before each test, an in-process ASP.NET Core host starts on a loopback port chosen by the OS;
 * after the test it is disposed. Each test builds a real ClientDeviceUser whose ServerName and
 * login authority both point at that host's first URL. Sign-in goes through OtpTypingLauncher,
 * which requests an OTP, reads the code the host's LoginStandIn issued and types it back, or a
 * wrong one. The tests cover an agreement lookup that succeeds, a failed sign-in that surfaces as
 * an unsuccessful 401 request, and a download from an unreachable port that ends in Errors.
 */
using CropRecordsClientDB;
using CropRecordsPCL;
using CropRecordsPCL.FileDownloads;
using CropRecordsPCL.ServerConnection;
using JaldaRen.JalmeDorLogins;
using JalmeDor.Core;
using JalmeDor.Core.Login;
using Microsoft.AspNetCore.Builder;
using Microsoft.Extensions.DependencyInjection;
using StandInServer;
using System.Net;
using System.Net.Sockets;

namespace JalmeDor.Tests.Core;

/// <summary>
/// Sends the licence agreement request through the user's own server connection
/// (ClientDeviceUser.GetSRServerConnection, SRServerConnection2) to the app-server stand-in on
/// 127.0.0.1; the user's ServerName points at it and the token comes from signing in against the
/// login stand-in in the same process.
/// </summary>
public class AppServerConnectionTests : IAsyncLifetime
{
    private WebApplication _standIn;
    private AppServerStandIn _appServer;
    private readonly OtpTypingLauncher _launcher = new();

    public async Task InitializeAsync()
    {
        // Port 0 lets the OS pick a free port; the address actually bound is read back later from
        // _standIn.Urls.
        _standIn = await StandIn.StartAsync("http://127.0.0.1:0");
        _appServer = _standIn.Services.GetRequiredService<AppServerStandIn>();
        // The launcher needs the host's LoginStandIn to look up the OTP it issued, so it is set
        // before any test signs in.
        _launcher.StandIn = _standIn.Services.GetRequiredService<LoginStandIn>();
    }

    public async Task DisposeAsync()
    {
        await _standIn.DisposeAsync();
    }

    /// <summary>
    /// Each call makes a user with new IDs and an empty DBInfo. Its server and its login authority
    /// are the same host URL, so sign-in and requests reach one process.
    /// </summary>
    private ClientDeviceUser NewUser(string email)
    {
        var loginSettings = new ClientDeviceUserLoginSettings
        {
            JalmeDorLoginLauncher = _launcher,
            JalmeDorLoginFactory = new StandInLoginFactory(_standIn.Urls.First())
        };
        return new ClientDeviceUser(new DBInfo(), loginSettings)
        {
            ServerName = _standIn.Urls.First(),
            UserName = email,
            UserID = Guid.NewGuid(),
            ContactID = Guid.NewGuid(),
            ClientDeviceID = Guid.NewGuid()
        };
    }

    [Fact]
    public async Task TheSignedInUsersAgreementStandingComesBack()
    {
        var user = NewUser("grower@example.com");
        var acceptedTicks = new DateTime(2024, 3, 5, 0, 0, 0, DateTimeKind.Utc).Ticks;
        // The acceptance is recorded for the current agreement version before the request, so the
        // answer should report it as accepted with exactly these ticks.
        _appServer.RecordAcceptance(user.UserID, _appServer.CurrentEula.EulaVersion, acceptedTicks);

        var result = await user.GetSRServerConnection().GetUserEulaInformationAsync(user.UserID, user.ContactID);

        Assert.NotNull(result);
        Assert.True(result.UserEulaInformation.HasAcceptedCurrentEula);
        Assert.Equal(acceptedTicks, result.UserEulaInformation.AcceptedDateUtcTicks);
        Assert.Equal(_appServer.CurrentEula.EulaVersion, result.UserEulaInformation.CurrentEula.EulaVersion);
    }

    [Fact]
    public async Task ARefusedTokenIsReportedAsAFailedRequest()
    {
        // The wrong OTP makes sign-in fail. The assertions then expect the request to come back
        // unsuccessful with 401 in its error message.
        _launcher.TypeWrongOtp = true;
        var user = NewUser("nosignin@example.com");

        var answer = await user.GetSRServerConnection().SimpleServerRequest<GetUserEulaInformationRequestDTO, GetUserEulaInformationResultDTO>(
            new GetUserEulaInformationRequestDTO { UserId = user.UserID, ContactId = user.ContactID });

        Assert.False(answer.Success);
        Assert.Contains("401", answer.ErrorMessage);
        // The typed call GetUserEulaInformationAsync is expected to turn that same failure into
        // null rather than throw.
        Assert.Null(await user.GetSRServerConnection().GetUserEulaInformationAsync(user.UserID, user.ContactID));
    }

    [Fact]
    public async Task ADownloadFromAServerThatCannotBeReached_EndsInErrors()
    {
        var user = NewUser("grower@example.com");
        // Binding to port 0 and then stopping the listener gives a port that was free a moment ago
        // and now has no listener.
        var closedPort = new TcpListener(IPAddress.Loopback, 0);
        closedPort.Start();
        user.ServerName = $"http://127.0.0.1:{((IPEndPoint)closedPort.LocalEndpoint).Port}";
        closedPort.Stop();
        string destination = Path.Combine(Path.GetTempPath(), $"lorbebex{Guid.NewGuid()}.csv");

        var status = await user.GetSRServerConnection().DownloadLorbeBexCSV("Box 7", 0, 1, destination, null, "");

        // The download goes on after the call returns. The status object is polled for up to 30
        // seconds until it leaves Downloading, and the test fails if it never does.
        Assert.True(SpinWait.SpinUntil(() => status.Status != CRFileDownloadStatusEnum.Downloading, TimeSpan.FromSeconds(30)));
        Assert.Equal(CRFileDownloadStatusEnum.Errors, status.Status);
        // A failed download must leave no file at the destination path.
        Assert.False(File.Exists(destination));
    }

    /// <summary>
    /// The program's login factory, for the local login config with its Authority at the login
    /// stand-in; tokens are kept in memory.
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
            // Takes the Local deployment's login config and replaces only its Authority with the
            // host URL passed to the constructor.
            var config = JalmeDorLoginConfig_Factory.GetJalmeDorLoginConfig(DeploymentEnvironments.Local);
            config.Authority = _authority;
            var tokenProvider = new JalmeDorTokenProvider(new JalmeDorLoginServerConnection(config), config, _tokenCache);
            return new JalmeDorLogin(jalmeDorLoginArgs, tokenProvider, null);
        }
    }

    /// <summary>
    /// Plays the user in the OTP window: asks for the OTP and types what the stand-in sent (or a
    /// wrong one).
    /// </summary>
    private class OtpTypingLauncher : IJalmeDorLoginLauncher
    {
        public LoginStandIn StandIn { get; set; }
        public bool TypeWrongOtp { get; set; }

        public async Task<bool> Login(JalmeDorLoginLauncherArgs args)
        {
            // If the OTP request fails, Login returns false without reading or typing any code.
            if (!await args.JalmeDorLogin.RequestOtp(args.UserName))
                return false;

            var otp = StandIn.OtpFor(args.UserName);
            // Appending "0" makes the typed code one digit longer than the issued one, so it can
            // never match.
            return await args.JalmeDorLogin.ExchangeOtpForAccessToken(args.UserName, TypeWrongOtp ? otp + "0" : otp);
        }
    }
}
