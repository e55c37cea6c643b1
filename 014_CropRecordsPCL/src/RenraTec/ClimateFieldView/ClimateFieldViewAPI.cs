/*
 * Exchanges an OAuth authorization code for an access and refresh token pair. The callback URI is
 * built from the connection info and the company or farm id passed in as text. The request goes
 * through ClimateFieldViewAuthorizationClient.Authorize with its fixed client id and the secret
 * held here, and the user data it returns is dropped. Also lists the handled activity types.
 */
using NodaTime;
using CropRecordsPCL.ClimateFieldView;

namespace RenraTec.ClimateFieldView
{
    public class ClimateFieldViewAPI
    {
        #region Public Fields and Properties

        public ClimateFieldViewAPIConnectionInfo cfvAPIConnectionInfo;
        public string ClientSecret { get; set; }

        #endregion Public Fields and Properties

        #region Public Constructors

        public ClimateFieldViewAPI(ClimateFieldViewAPIConnectionInfo cfvAPIConnectionInfo, string clientSecret)
        {
            this.cfvAPIConnectionInfo = cfvAPIConnectionInfo;
            ClientSecret = clientSecret;
        }

        #endregion Public Constructors

        #region Public Methods

        public async Task<ClimateFieldViewToken> ExchangeRequestTokenForAccessTokenAsync(string code, string cof)
        {
            // cof is appended after CallbackUrlBase's trailing "?cof=", so this URI has to match
            // the redirect URI the code was issued for.
            var callbackURI = cfvAPIConnectionInfo.CallbackUrlBase + cof;

            // Guid.Parse throws a FormatException when cof is not a GUID, before any network call
            // is made.
            Guid companyOrFarmId = Guid.Parse(cof);
            var (accessToken, refreshToken, _) = await ClimateFieldViewAuthorizationClient.Authorize(
                ClimateFieldViewAuthorizationClient.ClientId, ClientSecret, code, callbackURI, companyOrFarmId);

            return new ClimateFieldViewToken()
            {
                Access = accessToken,
                Refresh = refreshToken,
            };
        }

        #endregion Public Methods

        #region Public Enums

        public enum ActivityType { Applying, Planting, Harvesting };

        /// <summary>
        /// Enum.GetValues yields the members in value order: Applying, Planting, Harvesting.
        /// </summary>
        public static IEnumerable<ActivityType> AllActivityTypes() =>
            Enum.GetValues(typeof(ActivityType)).Cast<ActivityType>();

        #endregion Public Enums
    }
}
