/*
 * Checks, ignoring case, that every word of a query appears inside some word of the text, after
 * punctuation in both is replaced by spaces.
 */
using System.Linq;
using System.Text;

namespace CropRecordsPCL.Helper
{
    public static class StringSearch
    {
        public static bool LooseCompare(this string searchIn, string searchFor)
        {

            // An empty text matches only an empty query, while an empty query matches any text.
            if (string.IsNullOrEmpty(searchIn))
            {
                return string.IsNullOrEmpty(searchFor);
            }

            if (string.IsNullOrEmpty(searchFor))
            {
                return true;
            }

            var searchInStringStripped = StripPunctuation(searchIn.ToLower());
            var searchForStringStripped = StripPunctuation(searchFor.ToLower());

            var searchInWords = searchInStringStripped.Split(' ');
            var searchForWords = searchForStringStripped.Split(' ');

            var containsAll = true;

            foreach (var searchForWord in searchForWords)
            {
                // Matching is by substring and ignores word order, so "rec crop" matches "Crop
                // Records".
                if (!searchInWords.Any(t => t.Contains(searchForWord)))
                {
                    containsAll = false;
                    break;
                }
            }


            return containsAll;
        }


        private static string StripPunctuation(string s)
        {
            StringBuilder sb = new StringBuilder();
            string lastCharAppendedToBuilder = "";
            foreach (char c in s)
            {
                if (!char.IsPunctuation(c))
                {
                    sb.Append(c);
                    lastCharAppendedToBuilder = c.ToString();
                }

                //append a space to replace punctuation (Common), but only if last char was not already a space. Avoids double spaces.
                else if (lastCharAppendedToBuilder != " ")
                {
                    // Only consecutive punctuation collapses into one space: "a..b" becomes "a b".
                    sb.Append(" ");
                    lastCharAppendedToBuilder = " ";
                }
            }

            return sb.ToString();
        }

    }
}
