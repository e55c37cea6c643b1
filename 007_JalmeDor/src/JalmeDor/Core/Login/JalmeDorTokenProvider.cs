/*
 * Gets, refreshes, stores and removes a user's tokens for one login client. It combines the server
 * connection, used for OTP and refresh-token calls, with a token cache keyed by email or user id
 * plus client id. Each cache access reloads the cache first, and each change saves it afterwards,
 * so a disk-backed cache stays in step with other writers. A single-permit semaphore serialises
 * these reload, change and save steps within one provider instance.
 */
using JaldaRen.JalmeDorLogins;
using CropRecordsPCL;
using System.IdentityModel.Tokens.Jwt;

namespace JalmeDor.Core.Login
{
    public class JalmeDorTokenProvider : IJalmeDorTokenProvider
    {
        private readonly JalmeDorLoginServerConnection
            _jalmeDorLoginServerConnection;

        private readonly JalmeDorLoginConfig
            _jalmeDorLoginConfig;

        private readonly MELLAREXTokenCache _tokenCache;
        /// <summary>
        /// Not reentrant: code that runs while the permit is held must not wait on it again, or it
        /// never resumes.
        /// </summary>
        private readonly SemaphoreSlim _lock;

        public JalmeDorTokenProvider(JalmeDorLoginServerConnection
            jalmeDorLoginServerConnection,
            JalmeDorLoginConfig config,
            MELLAREXTokenCache tokenCache)
        {
            _jalmeDorLoginServerConnection = jalmeDorLoginServerConnection;
            _jalmeDorLoginConfig = config;
            _tokenCache = tokenCache;
            _lock = new SemaphoreSlim(1, 1);
        }


        /// <summary>
        /// Returns "" when no token is cached for the user or when a refresh fails; otherwise it
        /// returns the cached or the newly refreshed access token.
        /// </summary>
        public async Task<string> GetAccessTokenAsync(string email, Guid userID)
        {
            await _lock.WaitAsync();
            try
            {
                TokenResponseExtended? tokenResponse = null;
                await _tokenCache.ReloadAsync();
                tokenResponse = await _tokenCache.GetTokenResponseAsync(email, userID, _jalmeDorLoginConfig.ClientId);

                if (tokenResponse == null)
                    return "";

                // Refreshes ten minutes before expiry, comparing Unix seconds. At now = 1,000,000
                // the cut-off is 1,000,600, so an ExpiresAt of 1,000,500 is refreshed while
                // 1,001,000 is returned as is. An ExpiresAt of 0 is always refreshed.
                if (tokenResponse.ExpiresAt <= DateTimeOffset.UtcNow.AddMinutes(10).ToUnixTimeSeconds())
                {
                    // This runs while the lock is held, so RequestTokenFromRefreshToken takes no
                    // lock itself.
                    tokenResponse = await RequestTokenFromRefreshToken(email, userID, tokenResponse.RefreshToken);
                    if (tokenResponse == null)
                        return "";
                }

                return tokenResponse.AccessToken;
            }
            finally
            {
                _lock.Release();
            }
        }

        /// <summary>
        /// Exceptions are written to the console and reported as false, the same as a non-success
        /// status.
        /// </summary>
        public async Task<bool> RequestOTP(string email)
        {
            try
            {
                return await _jalmeDorLoginServerConnection.RequestOTP(email);
            }
            catch (Exception e)
            {
                Console.WriteLine(e.Message);
                return false;
            }
        }

        /// <summary>
        /// Returns null on a rejected OTP or on any exception, including an access token that
        /// cannot be read as a JWT. The cache changes only after the token has parsed.
        /// </summary>
        public async Task<TokenResponseExtended?> RequestTokenFromOtp(string email, string otp)
        {
            await _lock.WaitAsync();
            try
            {
                var tokenResponse = await _jalmeDorLoginServerConnection.RequestTokenFromOtp(email, otp, _jalmeDorLoginConfig.ClientId);
                if (tokenResponse == null)
                    return null;

                var tokenResponseExtended = GetTokenResponseExtended(tokenResponse, email, _jalmeDorLoginConfig.ClientId);

                await _tokenCache.ReloadAsync();
                await _tokenCache.AddOrUpdateTokenResponseAsync(_jalmeDorLoginConfig.ClientId, tokenResponseExtended);
                await _tokenCache.SaveAsync();

                return tokenResponseExtended;
            }
            catch (Exception e)
            {
                Console.WriteLine(e.Message);
                return null;
            }
            finally
            {
                _lock.Release();
            }
        }

        private TokenResponseExtended? GetTokenResponseExtended(TokenResponse tokenResponse, string email, string clientId)
        {
            if (tokenResponse == null)
                return null;
            var jwtToken = new JwtSecurityTokenHandler().ReadJwtToken(tokenResponse.access_token);

            // The user id comes from the sub claim. If that claim is missing or is not a GUID,
            // userid stays Guid.Empty, which the caches never use for matching.
            Guid.TryParse(jwtToken.Claims.FirstOrDefault(c => c.Type == "sub")?.Value, out var userid);

            var result = new TokenResponseExtended()
            {
                AccessToken = tokenResponse.access_token,
                RefreshToken = tokenResponse.refresh_token,
                TokenType = tokenResponse.token_type,
                ExpiresIn = tokenResponse.expires_in,
                ExpiresAt = GetExpiresAtClaim(jwtToken),
                Email = email,
                ClientId = clientId,
                UserId = userid
            };
            return result;
        }

        /// <summary>
        /// Reads the exp claim as Unix seconds, giving 0 when the claim is absent or is not a whole
        /// number.
        /// </summary>
        private long GetExpiresAtClaim(JwtSecurityToken jwtToken)
        {
            if (jwtToken == null)
                return 0L;

            var c = jwtToken.Claims.FirstOrDefault(c => c.Type == "exp");
            if (c == null)
                return 0L;

            if (long.TryParse(c.Value, out var expiresClaim))
            {
                return expiresClaim;
            }

            return 0L;
        }

        /// <summary>
        /// Stores the result through AddOrUpdateTokenResponseAsync, which replaces an entry with
        /// the same non-empty user id and client id.
        /// </summary>
        public async Task<TokenResponseExtended?> RequestTokenFromRefreshToken(string email, Guid userID, string refreshToken)
        {
            var repsonse = await _jalmeDorLoginServerConnection.RequestTokenFromRefreshToken(email,
                refreshToken,
                _jalmeDorLoginConfig.ClientId);
            if (repsonse == null)
                return null;

            var tokenResponse = GetTokenResponseExtended(repsonse, email, _jalmeDorLoginConfig.ClientId);

            await _tokenCache.ReloadAsync();
            await _tokenCache.AddOrUpdateTokenResponseAsync(_jalmeDorLoginConfig.ClientId, tokenResponse);
            await _tokenCache.SaveAsync();

            return tokenResponse;
        }

        /// <summary>
        /// Returns false, after logging, if reload, removal or save throws; otherwise it returns
        /// true, even when nothing matched.
        /// </summary>
        public async Task<bool> RemoveTokenResponseAsync(string email, Guid userID)
        {
            await _lock.WaitAsync();
            try
            {
                await _tokenCache.ReloadAsync();
                await _tokenCache.RemoveTokenResponseAsync(email, userID, _jalmeDorLoginConfig.ClientId);
                await _tokenCache.SaveAsync();
                return true;
            }
            catch (Exception e)
            {
                Console.WriteLine(e.Message);
                return false;
            }
            finally
            {
                _lock.Release();
            }
        }

        /// <summary>
        /// Exceptions propagate to the caller, and the lock is still released.
        /// </summary>
        public async Task RemoveInvalidTokenAsync(string accessToken)
        {
            await _lock.WaitAsync();
            try
            {
                await _tokenCache.ReloadAsync();
                await _tokenCache.RemoveInvalidTokenAsync(accessToken);
                await _tokenCache.SaveAsync();
            }
            finally
            {
                _lock.Release();
            }
        }
    }
}
