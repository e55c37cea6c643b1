/*
 * Gets an access token for a user. It asks the token provider first; if that yields nothing, it
 * runs an interactive OTP login through the launcher in the login args and then asks the provider
 * again. OTP requests, OTP-to-token exchange, logout and invalid-token removal pass straight
 * through to the provider, which owns the cache and the server calls.
 */
using CropRecordsPCL;
using Microsoft.Extensions.Logging;

namespace JalmeDor.Core.Login
{
    public class JalmeDorLogin : ILoginTokenProvider, IJalmeDorLogin
    {
        private readonly JalmeDorLoginArgs _jalmeDorLoginArgs;
        private readonly IJalmeDorTokenProvider _jalmeDorTokenProvider;
        private ITokenCacheHelper _tokenCacheHelper;

        public JalmeDorLogin(JalmeDorLoginArgs jalmeDorLoginArgs, 
            IJalmeDorTokenProvider jalmeDorTokenProvider,
            ILogger<JalmeDorLogin> logger)
        {
            _jalmeDorLoginArgs = jalmeDorLoginArgs;
            _jalmeDorTokenProvider = jalmeDorTokenProvider;
            Setup();
        }

        void Setup(ITokenCacheHelper tokenCacheHelper = null)
        {
            _tokenCacheHelper = tokenCacheHelper;
        }

        public void SetupUpAgain()
        {
            Setup(_tokenCacheHelper);
        }

        /// <summary>
        /// Returns "" instead of throwing when no token can be had: no launcher, Silent mode, or a
        /// failed launcher login. For example, with a cached token valid for another hour, the
        /// first provider call returns it and the launcher never runs.
        /// </summary>
        public async Task<string> GetToken(GetTokenArgs args)
        {
            try
            {
                var email = args.UserName;
                var userID = args.UserID;

                var token = await _jalmeDorTokenProvider.GetAccessTokenAsync(email, userID);
                if (token != "")
                    return token;

                if (_jalmeDorLoginArgs.JalmeDorLoginLauncher == null)
                    return "";

                if (args.Mode == GetTokenArgsMode.Silent)
                    return "";

                // The launcher receives this login so its UI can call RequestOtp and
                // ExchangeOtpForAccessToken. Those calls store the new token that the second
                // provider call then reads.
                var jalmeDorLoginLauncherArgs = new JalmeDorLoginLauncherArgs()
                {
                    JalmeDorLogin = this,
                    UserName = args.UserName,
                    UserId = args.UserID             
,
                    RequireUserToPressSendOTP = args.Mode == GetTokenArgsMode.RequestTokenButMakeUserPressSendOTP,
                };

                var result = await _jalmeDorLoginArgs.JalmeDorLoginLauncher?.Login(jalmeDorLoginLauncherArgs);
                if (!result)
                    return "";

                token = await _jalmeDorTokenProvider.GetAccessTokenAsync(email, userID);
                return token;
            }
            catch (Exception)
            {
                throw;
            }
        }


        public async Task<bool> RequestOtp(string userName)
        {
            return await _jalmeDorTokenProvider.RequestOTP(userName);
        }

        public async Task<bool> ExchangeOtpForAccessToken(string email, string otp)
        {
            var tokenextended = await _jalmeDorTokenProvider.RequestTokenFromOtp(email, otp);
            if (tokenextended == null)
                return false;


            // Success means the server returned a non-empty access token, which the provider has
            // already cached.
            return tokenextended.AccessToken != "";
        }

        public async Task Logout(string username, Guid userID)
        {
            await _jalmeDorTokenProvider.RemoveTokenResponseAsync(username, userID);
        }

        public async Task RemoveInvalidTokenAsync(string accessToken)
        {
            await _jalmeDorTokenProvider.RemoveInvalidTokenAsync(accessToken);
        }
    }
}
