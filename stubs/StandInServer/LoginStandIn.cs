// Stand-in for the JalmeDor login server (the Authority of JalmeDorLoginConfig): /test1,
// /otp-request and /token with grant "otp", answered as JalmeDorLoginServerConnection reads them.
// A plain stand-in: it mails nothing; each one-time password is written to the console and kept
// here (OtpFor) until it is used. A token is given only for the OTP last sent to that e-mail.

using System.Collections.Concurrent;
using System.IdentityModel.Tokens.Jwt;
using System.Security.Claims;
using System.Security.Cryptography;
using Microsoft.IdentityModel.Tokens;

namespace StandInServer;

public class LoginStandIn
{
    private const int TokenLifetimeSeconds = 3600;

    private readonly ConcurrentDictionary<string, string> _otps = new(StringComparer.OrdinalIgnoreCase);
    private readonly ConcurrentDictionary<string, Guid> _userIds = new(StringComparer.OrdinalIgnoreCase);
    private readonly SymmetricSecurityKey _signingKey = new(RandomNumberGenerator.GetBytes(32));
    private readonly ILogger<LoginStandIn> _logger;

    public LoginStandIn(ILogger<LoginStandIn> logger)
    {
        _logger = logger;
    }

    /// <summary>
    /// The OTP last sent to this e-mail and not yet used, or null.
    /// </summary>
    public string OtpFor(string email)
    {
        return _otps.TryGetValue(email, out var otp) ? otp : null;
    }

    public void SendOtp(string email)
    {
        var otp = RandomNumberGenerator.GetInt32(0, 1_000_000).ToString("D6");
        _otps[email] = otp;
        _logger.LogInformation("One-time password for {Email}: {Otp}", email, otp);
    }

    /// <summary>
    /// Null unless otp is the one last sent to this e-mail; a matching OTP is used up.
    /// </summary>
    public object TokenForOtp(string email, string otp)
    {
        if (otp == null || !_otps.TryRemove(new KeyValuePair<string, string>(email, otp)))
            return null;

        var userId = _userIds.GetOrAdd(email, _ => Guid.NewGuid());
        var jwt = new JwtSecurityToken(
            issuer: "jalmedor-login-stand-in",
            claims: new[] { new Claim("sub", userId.ToString()), new Claim("email", email) },
            expires: DateTime.UtcNow.AddSeconds(TokenLifetimeSeconds),
            signingCredentials: new SigningCredentials(_signingKey, SecurityAlgorithms.HmacSha256));

        return new
        {
            access_token = new JwtSecurityTokenHandler().WriteToken(jwt),
            refresh_token = Convert.ToBase64String(RandomNumberGenerator.GetBytes(32)),
            token_type = "Bearer",
            expires_in = TokenLifetimeSeconds,
            user_id = userId.ToString()
        };
    }

    /// <summary>
    /// The user a token was given to, or null when the token is not one this stand-in signed or
    /// has expired.
    /// </summary>
    public Guid? UserIdForToken(string accessToken)
    {
        try
        {
            var handler = new JwtSecurityTokenHandler { MapInboundClaims = false };
            var principal = handler.ValidateToken(accessToken, new TokenValidationParameters
            {
                ValidIssuer = "jalmedor-login-stand-in",
                ValidateAudience = false,
                IssuerSigningKey = _signingKey
            }, out _);
            return Guid.Parse(principal.FindFirst("sub")!.Value);
        }
        catch (Exception)
        {
            return null;
        }
    }
}

public static class LoginRoutes
{
    public record OtpRequestBody(string Email);

    public record TokenRequestBody(string GrantType, string ClientId, string Email, string Otp);

    public static void MapLoginRoutes(this WebApplication app)
    {
        app.MapGet("/test1", () => "JalmeDor login stand-in");

        app.MapPost("/otp-request", (OtpRequestBody body, LoginStandIn login) =>
        {
            if (string.IsNullOrWhiteSpace(body.Email))
                return Results.BadRequest();

            login.SendOtp(body.Email);
            return Results.Ok();
        });

        app.MapPost("/token", (TokenRequestBody body, LoginStandIn login) =>
        {
            if (body.GrantType != "otp")
                return Results.BadRequest(new { error = "unsupported_grant_type" });

            var token = login.TokenForOtp(body.Email ?? "", body.Otp);
            return token == null ? Results.BadRequest(new { error = "invalid_grant" }) : Results.Ok(token);
        });
    }
}
