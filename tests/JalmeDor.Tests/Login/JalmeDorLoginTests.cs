/*
 * Drives the OTP sign-in of JalmeDorLogin against a local login server, started on a free port,
 * with a launcher that requests the OTP and types back the one LoginStandIn holds. xUnit builds
 * the class for each test, so every test gets a fresh server and an in-memory token cache from
 * InitializeAsync, and DisposeAsync shuts the server down. The tests cover a correct OTP, a wrong
 * OTP, a token shared between two instances through one disk-cache saver, and the mapping of
 * server names to environments.
 */
using System.IdentityModel.Tokens.Jwt;
using CropRecordsPCL;
using JaldaRen.JalmeDorLogins;
using JalmeDor.Core;
using JalmeDor.Core.Login;
using Microsoft.AspNetCore.Builder;
using Microsoft.Extensions.DependencyInjection;
using StandInServer;

namespace JalmeDor.Tests.Login;

/// <summary>
/// Signs in through JalmeDorLogin against the login stand-in on 127.0.0.1. The login config is the
/// program's own for the local server name, with its Authority pointed at the stand-in.
/// </summary>
public class JalmeDorLoginTests : IAsyncLifetime
{
    private const string Email = "grower@example.com";

    private WebApplication _standIn;
    private JalmeDorTokenProvider _tokenProvider;
    private JalmeDorLogin _login;
    private readonly OtpTypingLauncher _launcher = new();

    public async Task InitializeAsync()
    {
        // Port 0 lets the OS choose a free port, and NewLogin reads the chosen address back from
        // Urls.
        _standIn = await StandIn.StartAsync("http://127.0.0.1:0");
        _launcher.StandIn = _standIn.Services.GetRequiredService<LoginStandIn>();
        (_tokenProvider, _login) = NewLogin(new SRTokenCacheInMemory());
    }

    /// <summary>
    /// Joined as the login window joins them: config, server connection, token provider, login.
    /// </summary>
    private (JalmeDorTokenProvider, JalmeDorLogin) NewLogin(MELLAREXTokenCache tokenCache)
    {
        var config = JalmeDorLoginConfig_Factory.GetJalmeDorLoginConfig(DeploymentEnvironments.Local);
        // Authority is overridden so that token requests go to the server started in
        // InitializeAsync.
        config.Authority = _standIn.Urls.First();

        var tokenProvider = new JalmeDorTokenProvider(new JalmeDorLoginServerConnection(config), config, tokenCache);
        var login = new JalmeDorLogin(new JalmeDorLoginArgs { ServerName = DeploymentEnvironments.Local, JalmeDorLoginLauncher = _launcher },
            tokenProvider, null);
        return (tokenProvider, login);
    }

    public async Task DisposeAsync()
    {
        await _standIn.DisposeAsync();
    }

    [Fact]
    public async Task SignInWithTheSentOtpGivesATokenThatTheProviderHandsOut()
    {
        var token = await _login.GetToken(new GetTokenArgs { UserName = Email });

        Assert.NotEqual("", token);
        Assert.Equal(Email, new JwtSecurityTokenHandler().ReadJwtToken(token).Claims.First(c => c.Type == "email").Value);
        // The same token comes back both from the provider and from a silent GetToken, which shows
        // that the sign-in stored it in the cache.
        Assert.Equal(token, await _tokenProvider.GetAccessTokenAsync(Email, Guid.Empty));
        Assert.Equal(token, await _login.GetToken(new GetTokenArgs { UserName = Email, Mode = GetTokenArgsMode.Silent }));
    }

    [Fact]
    public async Task AWrongOtpIsRefusedAndNoTokenIsHandedOut()
    {
        _launcher.TypeWrongOtp = true;

        var token = await _login.GetToken(new GetTokenArgs { UserName = Email });

        // A refused exchange gives an empty string rather than an exception, and it leaves nothing
        // cached for the user.
        Assert.Equal("", token);
        Assert.Equal("", await _tokenProvider.GetAccessTokenAsync(Email, Guid.Empty));
    }

    [Fact]
    public async Task ATokenSavedToDiskIsHandedOutByTheNextInstance()
    {
        var saver = new BytesSaver();
        // Both instances share one BytesSaver, so the second token cache reads the bytes the first
        // one wrote.
        var (_, login) = NewLogin(new SRTokenCacheToDisk(saver));
        var token = await login.GetToken(new GetTokenArgs { UserName = Email });

        var (nextTokenProvider, _) = NewLogin(new SRTokenCacheToDisk(saver));

        Assert.NotEqual("", token);
        Assert.Equal(token, await nextTokenProvider.GetAccessTokenAsync(Email, Guid.Empty));
    }

    [Theory]
    [InlineData("https://localhost:44319", DeploymentEnvironment.Production)]
    [InlineData("http://localhost:5100", DeploymentEnvironment.Test)]
    [InlineData("https://new.fieldapp.example", DeploymentEnvironment.Production)]
    public void ServerNamePicksTheEnvironment(string serverName, DeploymentEnvironment expected)
    {
        Assert.Equal(expected, DeploymentEnvironmentMapper.FromServerName(serverName));
    }

    [Fact]
    public void AnUnknownServerNameIsRefused()
    {
        Assert.Throws<ArgumentException>(() => JalmeDorLoginConfig_Factory.GetJalmeDorLoginConfig("https://other.example"));
    }

    private class BytesSaver : MELLAREXTokenCacheSaver
    {
        /// <summary>
        /// Holds the last written bytes in memory; ReadAllBytes returns null until a write has
        /// happened.
        /// </summary>
        private byte[] _bytes;

        public byte[] ReadAllBytes() => _bytes;

        public Task WriteAllBytesAsync(byte[] bytesToWrite)
        {
            _bytes = bytesToWrite;
            return Task.CompletedTask;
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
            // If the OTP request fails, Login returns false without asking LoginStandIn for an
            // OTP.
            if (!await args.JalmeDorLogin.RequestOtp(args.UserName))
                return false;

            var otp = StandIn.OtpFor(args.UserName);
            // Appending "0" gives a string that cannot equal the OTP that was sent.
            return await args.JalmeDorLogin.ExchangeOtpForAccessToken(args.UserName, TypeWrongOtp ? otp + "0" : otp);
        }
    }
}
