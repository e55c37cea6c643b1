/*
 * Keeps token entries in a lock-guarded, process-local list and implements the cache operations
 * the token provider calls. SaveAsync and ReloadAsync do nothing, so entries are lost when the
 * process ends. Every method completes synchronously despite returning a Task.
 */
using CropRecordsPCL;

namespace JalmeDor.Core.Login
{
    public class SRTokenCacheInMemory: MELLAREXTokenCache
    {
        private readonly List<TokenResponseExtended> _tokenResponses = new();
        private readonly object _lock = new();

        /// <summary>
        /// An entry matches when its client id is the same and either its email matches, ignoring
        /// case, or its user id equals a non-empty userID. The first match is returned.
        /// </summary>
        public async Task<TokenResponseExtended?> GetTokenResponseAsync(string email, Guid userID, string clientid)
        {
            lock (_lock)
                return _tokenResponses.FirstOrDefault(tr =>
                    (string.Equals(tr.Email, email, StringComparison.OrdinalIgnoreCase)
                     || (tr.UserId == userID && userID != Guid.Empty))
                    && tr.ClientId == clientid);
        }

        public async Task AddOrUpdateTokenResponseAsync(string clientid, TokenResponseExtended tokenResponseExtended)
        {
            lock (_lock)
            {
                var umid = tokenResponseExtended.UserId;
                // Only an entry with the same non-empty user id and client id is replaced. A new
                // entry whose user id is Guid.Empty is always appended, so repeated logins without
                // a sub claim add more entries.
                var tokenResp = _tokenResponses.FirstOrDefault(tr => tr.UserId == umid && umid != Guid.Empty && tr.ClientId == clientid);
                if (tokenResp == null)
                {
                    _tokenResponses.Add(tokenResponseExtended);
                    return;
                }

                _tokenResponses.Remove(tokenResp);
                _tokenResponses.Add(tokenResponseExtended);
            }
        }

        public async Task RemoveTokenResponseAsync(string email, Guid userID, string clientid)
        {
            lock (_lock)
            {
                // Uses the same match rule as GetTokenResponseAsync but removes only the first
                // matching entry.
                var tokenResp = _tokenResponses.FirstOrDefault(tr =>
                (string.Equals(tr.Email, email, StringComparison.OrdinalIgnoreCase)
                    || (tr.UserId == userID && userID != Guid.Empty))
                    && tr.ClientId == clientid);
                if (tokenResp == null)
                    return;

                _tokenResponses.Remove(tokenResp);
            }
        }

        public async Task SaveAsync()
        {
        }

        public async Task ReloadAsync()
        {
        }

        public async Task RemoveInvalidTokenAsync(string accessToken)
        {
            lock (_lock)
            {
                var tokenResponse = _tokenResponses.FirstOrDefault(tr => tr.AccessToken == accessToken);
                if (tokenResponse != null)
                {
                    _tokenResponses.Remove(tokenResponse);
                }
            }
        }
    }
}
