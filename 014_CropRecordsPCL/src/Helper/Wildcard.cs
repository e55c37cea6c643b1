using System.Text.RegularExpressions;

namespace CropRecordsPCL.Helper
{
    /// <summary>
    /// A file-name style pattern as a regular expression: * stands for any run of characters and ?
    /// for one character; the whole text must match.
    /// </summary>
    public class Wildcard : Regex
    {
        public Wildcard(string pattern, RegexOptions options)
            : base(WildcardToRegex(pattern), options)
        {
        }

        public static string WildcardToRegex(string pattern)
        {
            return "^" + Regex.Escape(pattern).Replace("\\*", ".*").Replace("\\?", ".") + "$";
        }
    }
}
