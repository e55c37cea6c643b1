/*
 * Declares the asynchronous contract for getting access tokens from a one-time password or a
 * refresh token, looking them up by email and user ID, and removing them.
 */
using System;
using System.Threading.Tasks;
using CropRecordsPCL;

namespace JalmeDor.Core.Login
{
	public interface IJalmeDorTokenProvider
	{
		Task<string> GetAccessTokenAsync(string email, Guid userID);

		Task<bool> RequestOTP(string email);

		Task<TokenResponseExtended> RequestTokenFromOtp(string email, string otp);

		Task<TokenResponseExtended> RequestTokenFromRefreshToken(string email, Guid userID, string refreshToken);

		Task<bool> RemoveTokenResponseAsync(string email, Guid userID);

		Task RemoveInvalidTokenAsync(string accessToken);
	}
}
