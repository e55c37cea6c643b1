/*
 * Gets and saves a single authentication token string.
 */
namespace CropRecordsPCL.AuthenticationTokens;

public interface IAuthenticationTokenRepository
{
    string GetAuthenticationToken();
    void SaveAuthenticationToken(string authenticationToken);
}
