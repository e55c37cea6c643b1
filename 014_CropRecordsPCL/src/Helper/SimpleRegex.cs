/*
 * Wraps .NET Regex to return the first match or first capture group, test for a match, and detect
 * characters outside letters, digits, whitespace and underscore. The throwing variants report the
 * text and pattern when nothing matches; the NoError variant returns an empty string instead.
 */
using System;
using System.Text.RegularExpressions;


namespace CropRecordsPCL.Helper
{
    public class SimpleRegex
    {
        /// <summary>
        /// Anchored at both ends, so the whole value must be ASCII letters, digits, whitespace or
        /// underscores; a single hyphen fails it.
        /// </summary>
        public const string NoSpecialCharactersRegEx = @"^[a-zA-Z0-9\s_]+$";

        public static string firstMatch(string text, string regex)
        {
            foreach (Match match in Regex.Matches(text, regex))
            {
                return match.ToString();
            }
            throw new Exception($"Regex Failed to match on anything. Text = '{text}', Regex = '{regex}'");
        }
        public static bool regexMatches(string text, string regex)
        {
            return (Regex.IsMatch(text, regex));
        }
        public static string firstGroupMatchJustLikeInPerl(string text, string regex)
        {
            Regex regexToUse = new Regex(regex, RegexOptions.IgnoreCase | RegexOptions.Compiled);
            foreach (Match match in regexToUse.Matches(text))
            {
                // The loop returns on its first pass, so only the leftmost match counts; Groups[1]
                // is the first parenthesized capture, and its text is empty if the pattern has
                // none.
                return match.Groups[1].ToString();
            }
            throw new Exception($"Regex Failed to match on anything. Text = '{text}', Regex = '{regex}'");
        }

        public static string firstGroupMatchJustLikeInPerlGIS(string text, string regex)
        {
            // Multiline lets ^ and $ match at each line break, so an anchored pattern can find a
            // value on any line.
            Regex regexToUse = new Regex(regex, RegexOptions.IgnoreCase | RegexOptions.Multiline | RegexOptions.Compiled);
            foreach (Match match in regexToUse.Matches(text))
            {
                return match.Groups[1].ToString();
            }
            throw new Exception($"Regex Failed to match on anything. Text = '{text}', Regex = '{regex}'");
        }

        public static string firstGroupMatchJustLikeInPerlNoError(string text, string regex)
        {
            if (string.IsNullOrEmpty(text))
            {
                return string.Empty;
            }

            Regex regexToUse = new Regex(regex, RegexOptions.IgnoreCase | RegexOptions.Compiled);
            foreach (Match match in regexToUse.Matches(text))
            {
                return match.Groups[1].ToString();
            }
            return string.Empty;
        }

        public static bool HasSpecialCharacters(string value)
        {
            // Null or empty counts as having no special characters, even though an empty string
            // would fail the pattern.
            if (string.IsNullOrEmpty(value))
            {
                return false;
            }

            return !Regex.IsMatch(value, NoSpecialCharactersRegEx);

        }


    }
}
