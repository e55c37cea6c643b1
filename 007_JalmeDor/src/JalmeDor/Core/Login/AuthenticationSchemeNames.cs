/*
 * Keeps the authentication scheme and policy names in one place, so registration and references
 * share one spelling.
 */
namespace JalmeDor.Core.Login
{
	public static class AuthenticationSchemeNames
	{
		public const string IOTAuthScheme = "IOTAuthScheme";
		public const string MultipleBearerSchemePolicyName = "MultipleBearerSchemesPolicy";
		public const string JalmeDorLoginSchemeName = "JalmeDorLoginScheme";
	}
}
