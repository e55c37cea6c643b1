
/*
 * Handles tokens, requests an OTP by user name, exchanges email plus OTP for an access token, and
 * logs out.
 */
namespace CropRecordsPCL;
public interface IJalmeDorLogin
{
    Task<string> GetToken(GetTokenArgs args);
    Task<bool> RequestOtp(string userName);
    Task<bool> ExchangeOtpForAccessToken(string email, string otp);

    Task Logout(string username, Guid userId);
}
