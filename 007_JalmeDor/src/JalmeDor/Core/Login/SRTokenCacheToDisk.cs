/*
 * Holds token entries in a lock-guarded list that is persisted as a JSON array through the
 * injected saver. ReloadAsync replaces the list with whatever the saver returns, and SaveAsync
 * writes the whole list back. Callers therefore reload before reading or changing entries and save
 * afterwards, as the token provider does. Lookups and updates use the same matching rules as the
 * in-memory cache, except that removals drop every matching entry.
 */
using CropRecordsPCL;
using System.Text.Json;

namespace JalmeDor.Core.Login
{
    public class SRTokenCacheToDisk : MELLAREXTokenCache
    {
        private readonly MELLAREXTokenCacheSaver _tokenCacheSaver;

        /// <summary>
        /// Not readonly because ReloadAsync swaps in a new list.
        /// </summary>
        private List<TokenResponseExtended> _tokenResponses;
        private readonly object _lock;

        public SRTokenCacheToDisk(MELLAREXTokenCacheSaver tokenCacheSaver)
        {
            _tokenCacheSaver = tokenCacheSaver;
            _tokenResponses = new();
            _lock = new();
        }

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
                // Keyed by a non-empty user id plus client id; entries whose user id is Guid.Empty
                // are appended and never replaced.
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
                // Copied with ToList so removing entries does not change the sequence being
                // enumerated.
                var tokenResponses = _tokenResponses.Where(tr =>
                (String.Equals(tr.Email,email, StringComparison.OrdinalIgnoreCase)
                    || (tr.UserId == userID && userID != Guid.Empty))
                    && tr.ClientId == clientid).ToList();
                foreach(var tokenResp in tokenResponses)
                    _tokenResponses.Remove(tokenResp);                
            }
        }

        public async Task SaveAsync()
        {
            // Serialises the whole list in one write; an empty list is written as [].
            await _tokenCacheSaver.WriteAllBytesAsync(JsonSerializer.SerializeToUtf8Bytes(_tokenResponses));
        }

        public async Task ReloadAsync()
        {
            lock( _lock)
            {
                // Null or unparseable bytes, or an exception from the saver, leave an empty list
                // instead of throwing.
                try
                {
                    var bytes = _tokenCacheSaver.ReadAllBytes();
                    if (bytes == null)
                        _tokenResponses = new();

                    _tokenResponses = JsonSerializer.Deserialize<List<TokenResponseExtended>>(bytes);
                }
                catch (Exception)
                {
                    // this will happen if this is a new installation, or something went really wrong
                    _tokenResponses = new();
                    return;
                }
            }
        }

        public async Task RemoveInvalidTokenAsync(string accessToken)
        {
            lock (_lock)
            {
                // Removes every entry whose access token exactly equals the given string.
                var trs = _tokenResponses.Where(tr => tr.AccessToken == accessToken).ToList();
                foreach(var tr in trs)
                    _tokenResponses.Remove(tr);
            }
        }
    }
}
