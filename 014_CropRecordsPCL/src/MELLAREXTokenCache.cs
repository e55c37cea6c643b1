/*
 * Async cache of extended token responses, read and removed by email, user ID and client ID and
 * added or updated by client ID. It can also remove an entry by access token, and has SaveAsync
 * and ReloadAsync.
 */
using System;

namespace CropRecordsPCL;

public interface MELLAREXTokenCache
{
    Task<TokenResponseExtended> GetTokenResponseAsync(string email, Guid userID, string clientid);

    Task AddOrUpdateTokenResponseAsync(string clientid, TokenResponseExtended tokenResponseExtended);

    Task RemoveTokenResponseAsync(string email, Guid userID, string clientid);

    Task SaveAsync();

    Task ReloadAsync();
    
    Task RemoveInvalidTokenAsync(string accessToken);
}
