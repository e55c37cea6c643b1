using System;

namespace CropRecordsPCL;

/// <summary>
/// A login server token response kept in the token cache, with the e-mail, client id and user id
/// it belongs to and the expiry (Unix seconds) read from the access token's exp claim.
/// </summary>
public class TokenResponseExtended
{
    public string AccessToken { get; set; } = "";
    public string RefreshToken { get; set; } = "";
    public string TokenType { get; set; } = "";
    public long ExpiresIn { get; set; }
    public long ExpiresAt { get; set; }
    public string Email { get; set; } = "";
    public string ClientId { get; set; } = "";
    public Guid UserId { get; set; } = Guid.Empty;
}
