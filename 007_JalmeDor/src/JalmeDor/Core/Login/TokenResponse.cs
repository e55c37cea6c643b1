/*
 * Reply from the token endpoint, read by its snake_case JSON names. Cached entries take the user
 * id from the sub claim, not from user_id.
 */
namespace JalmeDor.Core.Login
{
    public class TokenResponse
    {
        public string access_token { get; set; } = "";
        public string refresh_token { get; set; } = "";
        public string token_type { get; set; } = "Bearer";
        public long expires_in { get; set; }
        public string user_id { get; set; } = "";
    }
}
