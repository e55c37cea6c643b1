using System;

namespace CropRecordsPCL.Helper
{
    public static class StringTrimmingHelpers
    {
        /// <summary>
        /// Trim off a specific text from the start of a given string
        /// </summary>
        public static string TrimSpecificStart(this string input, string toTrim, StringComparison stringComparison = StringComparison.Ordinal)
        {
            // Removes one occurrence only: "aab" with "a" gives "ab".
            if (!input.StartsWith(toTrim, stringComparison))
            {
                return input;
            }
            return input.Substring(toTrim.Length);
        }

        /// <summary>
        /// Trim off a specific text from the end of a given string
        /// </summary>
        public static string TrimSpecificEnd(this string input, string toTrim, StringComparison stringComparison = StringComparison.Ordinal)
        {
            if (!input.EndsWith(toTrim, stringComparison))
            {
                return input;
            }
          
            return input.Substring(0, input.Length - toTrim.Length);
        }
    }

}
