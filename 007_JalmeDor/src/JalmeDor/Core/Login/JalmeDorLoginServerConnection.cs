using JaldaRen.JalmeDorLogins;
using System.Net.Http.Json;

namespace JalmeDor.Core.Login
{
    /// <summary>
    /// Owns one HttpClient per connection, with the config authority as base address; endpoint
    /// paths are absolute from the host root.
    /// </summary>
    public class JalmeDorLoginServerConnection
    {
        private readonly HttpClient _httpClient;

        public JalmeDorLoginServerConnection(JalmeDorLoginConfig jalmeDorLoginConfig)
        {
            _httpClient = new HttpClient()
            {
                BaseAddress = new Uri(jalmeDorLoginConfig.Authority)
            };
        }

        public async Task<string> Test1()
        {
            var response = await _httpClient.GetStringAsync("/test1");
            return response;
        }

        /// <summary>
        /// Requests a One-Time Password (OTP) for a specific email address.
        /// </summary>
        /// <param name="email">The email address to which the OTP will be sent.</param>
        /// <returns>A task that represents the asynchronous operation. The task result contains a boolean indicating whether the OTP was successfully sent (true) or not (false).</returns>
        public async Task<bool> RequestOTP(string email)
        {
            var otpRequest = new OtpRequest() { Email = email };
            // Network errors throw here; only HTTP status is mapped to the bool.
            var response = await _httpClient.PostAsJsonAsync("/otp-request", otpRequest);
            return response.IsSuccessStatusCode;
        }

        /// <summary>
        /// Retrieves a token response asynchronously using the provided credentials.
        /// </summary>
        /// <param name="email">The email address of the user.</param>
        /// <param name="otp">The OTP of the user.</param>
        /// <param name="clientId">The client id of the application.</param>
        /// <returns>A task that represents the asynchronous operation. The task result contains a TokenResponse object.</returns>
        public async Task<TokenResponse?> RequestTokenFromOtp(string email, string otp,
            string clientId)
        {
            var tokenRequestModel = new TokenRequest()
            {
                Email = email,
                Otp = otp,
                GrantType = "otp",
                ClientId = clientId
            };

            // Both grants post to the same /token endpoint, told apart by GrantType.
            var result = await _httpClient.PostAsJsonAsync("/token", tokenRequestModel);
            
            if (result.IsSuccessStatusCode)
                return await result.Content.ReadFromJsonAsync<TokenResponse>();

            return null;
        }

        /// <summary>
        /// Sends an empty ClientSecret, the TokenRequest default, just as the OTP grant does.
        /// </summary>
        public async Task<TokenResponse?> RequestTokenFromRefreshToken(string email, string refreshToken,
            string clientId)
        {
            var tokenRequestModel = new TokenRequest()
            {
                Email = email,
                GrantType = "refresh_token",
                RefreshToken = refreshToken,
                ClientId = clientId
            };

            var result = await _httpClient.PostAsJsonAsync("/token", tokenRequestModel);

            if (result.IsSuccessStatusCode)
                return await result.Content.ReadFromJsonAsync<TokenResponse>();

            return null;
        }
    }
}
