/*
 * Async login token calls: get a token, log a user out, and remove an invalid token.
 */
using System;

namespace CropRecordsPCL;

public interface ILoginTokenProvider
{
    Task<string> GetToken(GetTokenArgs args);
    
    Task Logout(string username, Guid userID);
    
    Task RemoveInvalidTokenAsync(string accessToken);
}
