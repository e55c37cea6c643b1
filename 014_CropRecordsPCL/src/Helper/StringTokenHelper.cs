using System.Collections.Generic;
using System.Text.RegularExpressions;

namespace CropRecordsPCL.Helper
{
    public static class StringTokenHelper
    {


        /// <summary>
        /// Extracts tokens in a string that look like {TOKENNAME_ALPHANUMERIC-WITH-HYPHONS_OR_UNDERSCORES}
        /// </summary>
        /// <param name="sourceString"></param>
        /// <returns></returns>
        public static List<string> ExtractTokensInParenthesis(string sourceString)
        {
            List<string> results = new List<string>();
            // Only ASCII letters, digits, hyphen and underscore are allowed inside the braces.
            var r = new Regex("{[A-Za-z0-9\\-_]+}");
            foreach (Match m in r.Matches(sourceString))
            {
                results.Add(m.Value);
            }

            return results;
        }


    }
}
