/*
 * JSON body for the /token endpoint; GrantType decides whether Otp or RefreshToken is filled.
 */
namespace JalmeDor.Core.Login;

public class TokenRequest
{   
    public string GrantType { get; set; } = "";
    public string ClientId { get; set; } = "";
    public string ClientSecret { get; set; } = "";
    public string Email { get; set; }
    public string? Otp { get; set; }
    public string? RefreshToken { get; set; }
}
