/*
 * Implements the MELLAREXTokenCache operations without storing anything, for use when login
 * happens on the server side.
 */
using System;
using System.Threading.Tasks;

namespace CropRecordsPCL.Login
{
    /// <summary>
    /// Does nothing, supplied when logging in on the server side
    /// </summary>
    public class SRTokenCache_None : MELLAREXTokenCache
    {
        /// <summary>
        /// Always returns null, so callers always see that no token is cached.
        /// </summary>
        public Task<TokenResponseExtended?> GetTokenResponseAsync(string email, Guid userID, string clientid)
        {
            return Task.FromResult<TokenResponseExtended?>(null);
        }
        /// <summary>
        /// Every write, remove, save and reload completes at once and discards its arguments, so
        /// nothing persists between calls.
        /// </summary>
        public Task AddOrUpdateTokenResponseAsync(string clientid, TokenResponseExtended tokenResponseExtended)
        {
            return Task.CompletedTask;
        }
        public Task RemoveTokenResponseAsync(string email, Guid userID, string clientid)
        {
            return Task.CompletedTask;
        }
        public Task SaveAsync()
        {
            return Task.CompletedTask;
        }

        public Task ReloadAsync()
        {
            return Task.CompletedTask;
        }

        public Task RemoveInvalidTokenAsync(string accessToken)
        {
            return Task.CompletedTask;
        }
    }
}
