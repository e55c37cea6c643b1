/*
 * Loosely checks the form of an email address. It first converts the text after the first @ to
 * ASCII with IdnMapping. It then requires exactly one @, non-empty text without whitespace on both
 * sides, and a dot in the domain. Empty input, regex timeouts and domains that IdnMapping rejects
 * give false.
 */
using System.Text.RegularExpressions;

namespace CropRecordsPCL.Helper
{
    public class EmailHelper
    {
        public static bool IsValidEmail(string email)
        {
            if (string.IsNullOrWhiteSpace(email)) return false;

            try
            {
                // Punycode/encode only the domain if non-ASCII (optional)
                email = Regex.Replace(email, @"(@)(.+)$", match =>
                {
                    var idn = new System.Globalization.IdnMapping();
                    var punyDomain = idn.GetAscii(match.Groups[2].Value);
                    return match.Groups[1].Value + punyDomain;
                }, RegexOptions.None, System.TimeSpan.FromMilliseconds(200));
            }
            catch (RegexMatchTimeoutException) { return false; }
            catch (System.ArgumentException) { return false; }

            const string pattern = @"^[^@\s]+@[^@\s]+\.[^@\s]+$";

            try
            {
                return Regex.IsMatch(email, pattern, RegexOptions.IgnoreCase,
                                     System.TimeSpan.FromMilliseconds(250));
            }
            catch (RegexMatchTimeoutException)
            {
                return false;
            }
        }

    }
}
