using System;
using System.Collections.Generic;
using System.Linq;
using System.Net.Http.Headers;
using System.Runtime.InteropServices;
using System.Security;
using System.Security.Cryptography;
using System.Text;
using System.Text.RegularExpressions;

namespace CropRecordsPCL.Helper
{
    public static class String_Helper
    {
        ///<summary>
        /// Replaces all ocurrences of oldValue with newValue
        /// using the given StringComparison.
        ///</summary>
        ///<param name="str">The string to search within.</param>
        ///<param name="oldValue">The string to search for.</param>
        ///<param name="newValue">The string to replace with.</param>
        ///<param name="comparison">Type of comparison.</param>
        ///<returns>The modified string.</returns>
        public static string Replace(this string str, string oldValue, string newValue, StringComparison comparison)
        {
            if (oldValue == null)
            {
                return str;
            }

            if (oldValue == "")
            {
                return str;
            }
            var sb = new StringBuilder();

            var previousIndex = 0;
            var index = str.IndexOf(oldValue, comparison);
            while (index != -1)
            {
                sb.Append(str.Substring(previousIndex, index - previousIndex));
                sb.Append(newValue);
                index += oldValue.Length;

                previousIndex = index;
                index = str.IndexOf(oldValue, index, comparison);
            }
            sb.Append(str.Substring(previousIndex));

            return sb.ToString();
        }

        ///<summary>
        /// Find the 'word' that the location referes to.
        ///
        /// The word is delimited by ' ', '\n' or ',' characters.
        ///
        /// The location is the index into the string counting from 0.
        ///
        /// If no word is found the return string will be empty.
        ///</summary>
        ///<param name="str">The string to search for the word in.</param>
        ///<param name="location">The location to search for the word.</param>
        ///<returns> The WordAndLocation
        ///</returns>
        public static WordAndLocation GetWordAtLocation(this string str, int location)
        {
            var wordLocation = new WordAndLocation();

            var SearchCharacters = new char[] { ' ', '\n', ',' };
            var SearchFromWordLocation = location > 0 ? location : 0;

            // LastIndexOfAny searches back from location, including it, so a location on a
            // delimiter makes the word start just after that delimiter. A location past the end
            // throws.
            var SearchCount = str.LastIndexOfAny(SearchCharacters, SearchFromWordLocation);
            if (SearchCount == -1)
            {
                SearchCount = 0;
            }
            else
            {
                SearchCount += 1;
            }

            var endLocation = str.IndexOfAny(SearchCharacters, SearchCount);
            if (endLocation == -1)
            {
                endLocation = str.Length;
            }

            wordLocation.Word = str.Substring(SearchCount, endLocation - SearchCount).Trim();
            wordLocation.StartLocation = SearchCount;
            wordLocation.EndLocation = SearchCount + wordLocation.Word.Length;

            return wordLocation;
        }

        ///<summary>
        /// Replace the 'word' that the location referes to with newword.
        ///
        /// The word is found as in GetWordAtLocation.
        /// If no word is found Success stays false.
        ///</summary>
        ///<param name="str">The string to search for the word in.</param>
        ///<param name="location">The location to search for the word.</param>
        ///<param name="newword">The newword to replace.</param>
        ///<returns> The StringWithWordReplaced
        ///</returns>
        public static StringWithWordReplaced ReplaceWordAtLocation(this string str, int location,
            string newword)
        {
            var stringWithWordReplaced = new StringWithWordReplaced();

            // Nothing happens when the cursor is on a delimiter with no word after it, or the word
            // is only whitespace; Success stays false and Str stays empty.
            var newStringCutedAtLocation = str.GetWordAtLocation(location);
            if (newStringCutedAtLocation.Word != "")
            {
                var newString = "";

                if (newStringCutedAtLocation.StartLocation > 0)
                {
                    //Add everthing before the word
                    newString = newString + str.Substring(0, newStringCutedAtLocation.StartLocation);
                }

                //Add the new word
                newString += newword;

                //Add whatever was at the end
                if (newStringCutedAtLocation.EndLocation < str.Length)
                {
                    newString = newString + str.Substring(newStringCutedAtLocation.EndLocation,
                        str.Length - newStringCutedAtLocation.EndLocation);
                }

                stringWithWordReplaced.Str = newString;
                stringWithWordReplaced.StartLocation = newStringCutedAtLocation.StartLocation;
                // EndLocation refers to the new string, so a caller can place the cursor just
                // after the new word.
                stringWithWordReplaced.EndLocation = newStringCutedAtLocation.StartLocation + newword.Length;
                stringWithWordReplaced.Success = true;
            }

            return stringWithWordReplaced;
        }

        /// <summary>
        /// Tests if a string starts with a given additional string. eg "Join this with that"   StartsWith("Join")  returns true 
        /// </summary>
        /// <param name="string1"></param>
        /// <param name="string2"></param>
        /// <param name="comparisonType"></param>
        /// <returns></returns>
        public static bool StartsWithString(string string1, string string2, StringComparison comparisonType)
        {
            bool TestIt = false;
            if (string1.Length >= string2.Length)
            {
                TestIt = string1.Substring(0, string2.Length).Equals(string2, comparisonType);
            }

            return (TestIt);
        }


        /// <summary>
        /// Truncate the give string to the maximum length given
        /// </summary>
        /// <param name="value"></param>
        /// <param name="maxLength"></param>
        /// <param name="suffix">String to add on the end (ie if you have a string where the title is cut off maybe you add "..."</param>
        /// <returns></returns>
        public static string Truncate(this string value, int maxLength, string suffix = "")
        {
            if (string.IsNullOrEmpty(value))
            {
                return value;
            }
            // A suffix can make the result longer than maxLength: ("abcdef", 3, "...") gives
            // "abc...".
            return value.Length <= maxLength ? value : value.Substring(0, maxLength) + suffix;
        }

        /// <summary>
        /// Splits at top-level commas only: "a,f(b,c),d" gives "a", "f(b,c)", "d". A ')' with no
        /// match makes the depth negative, and commas after it are no longer split.
        /// </summary>
        public static List<string> SplitByCommasButNotInBrackets(this string input)
        {
            var delimiterPositions = new List<int>();
            int countIfInInsideFunctionParentheses = 0;
            for (int i = 0; i < input.Length; i++)
            {
                if (input[i] == '(') { countIfInInsideFunctionParentheses++; continue; }
                if (input[i] == ')') { countIfInInsideFunctionParentheses--; continue; }
                if (countIfInInsideFunctionParentheses == 0 && input[i] == ',') { delimiterPositions.Add(i); }
            }
            return SplitAtPositions(input, delimiterPositions);
        }

        static List<string> SplitAtPositions(string input, List<int> delimiterPositions)
        {
            var output = new List<string>();

            if (delimiterPositions.Count > 0)
            {
                for (int i = 0; i < delimiterPositions.Count; i++)
                {
                    int startIndex = i == 0 ? 0 : delimiterPositions[i - 1] + 1;
                    int numChars = delimiterPositions[i] - startIndex;
                    var substr = input.Substring(startIndex, numChars);
                    output.Add(substr);
                }

                // Text after the last comma always forms a final item, so a trailing comma gives a
                // final empty string.
                string final = input.Substring(delimiterPositions.Last() + 1);
                output.Add(final);
            }
            else
            {
                output.Add(input);
            }

            return output;
        }

        /// <summary>
        /// A null source gives false because a null int? compared with &gt;= is false.
        /// </summary>
        public static bool Contains(this string source, string toCheck, StringComparison comp) => source?.IndexOf(toCheck, comp) >= 0;

        public static bool ContainsIgnoreCase(this string source, string toCheck) => source?.IndexOf(toCheck, StringComparison.OrdinalIgnoreCase) >= 0;

        /// <summary>
        /// Returns null if the string is null, 
        /// otherwise the string with only letters, digits, '.', '_' and spaces kept, trimmed
        /// </summary>
        public static string RemoveSpecialCharacters(this string str)
        {
            if (str == null)
            {
                return null;
            }

            StringBuilder sb = new StringBuilder();
            foreach (char c in str)
            {
                // Only ASCII letters and digits are kept; accented letters are dropped.
                if (c >= '0' && c <= '9' || c >= 'A' && c <= 'Z' || c >= 'a' && c <= 'z' || c == '.' || c == '_' ||
                    c == ' ')
                {
                    sb.Append(c);
                }
            }

            return sb.ToString().Trim();
        }

        public static string SecureStringToString(SecureString value)
        {
            nint valuePtr = IntPtr.Zero;
            try
            {
                valuePtr = Marshal.SecureStringToGlobalAllocUnicode(value);
                return Marshal.PtrToStringUni(valuePtr);
            }
            finally
            {
                // Runs even when the conversion fails, since freeing IntPtr.Zero does nothing.
                Marshal.ZeroFreeGlobalAllocUnicode(valuePtr);
            }
        }

        /// <summary>
        /// Each character is a lowercase ASCII letter from 'a' to 'z' inclusive, drawn with the
        /// cryptographic generator.
        /// </summary>
        public static string GetRandomAsciiString(int stringLength)
        {
            string range = "az";
            var referenceStartEndRange = System.Text.Encoding.ASCII.GetBytes(range);
            List<byte> randomBytes = new List<byte>();
            for (int i = 0; i < stringLength; i++)
            {
                // GetInt32's upper bound is exclusive, so +1 lets 'z' be chosen.
                randomBytes.Add((byte)RandomNumberGenerator.GetInt32(referenceStartEndRange[0], referenceStartEndRange[1] + 1));
            }

            return System.Text.Encoding.Default.GetString(randomBytes.ToArray());
        }

        public static bool ContainsAnyOf(this string input, List<string> list) =>
               list.Any(s => input.Contains(s));

        public static bool ContainsAnyOf(this string input, List<string> list, StringComparison stringComparison) =>
            list.Any(s => input.Contains(s, stringComparison));

        public static string RemoveQuotes(this string input)
        {
            // Strips matching outer quote pairs again and again, trimming each time: "\" \"x\" \""
            // becomes x. A lone quote is left alone, and the empty string skips the loop.
            while ((input.StartsWith("\"") && input.EndsWith("\"") && input.Length != 1))
            {
                input = input.Substring(1);
                input = input.Substring(0, input.Length - 1);
                input = input.Trim();
            }

            return input;
        }


        ///<summary>
        ///Remove a substring if the given string ends in the desired suffix
        /// Could be helpful in MVC/Razor Views for removing Controller from a string 
        ///</summary>
        ///<param name="input">Input string</param>
        ///<param name="suffixToRemove">Suffix to look for and remove if found</param>
        ///<param name="comparisonType">Case sensitivity comparison needed or not.</param>
        ///<returns>Modified string</returns>
        public static string TrimEnd(this string input, string suffixToRemove,
            StringComparison comparisonType = StringComparison.CurrentCulture)
        {
            if (suffixToRemove != null && input.EndsWith(suffixToRemove, comparisonType))
            {
                return input.Substring(0, input.Length - suffixToRemove.Length);
            }

            return input;
        }

        public static string CapitalizeFirstCharacter(this string input)
        {
            if (string.IsNullOrEmpty(input))
            {
                return input;
            }

            char firstChar = char.ToUpper(input[0]);
            return firstChar + input.Substring(1);
        }

        /// <summary>
        /// Meant for text typed one character at a time: if the pattern fails, only the last
        /// character is dropped, so it can't clean input with more than one bad character. A minus
        /// sign counts as invalid.
        /// </summary>
        public static string EnsureNumericFormat(this string input)
        {
            // Get current culture’s number format
            var numberFormat = System.Globalization.CultureInfo.CurrentCulture.NumberFormat;
            string decimalSeparator = numberFormat.NumberDecimalSeparator;
            string groupSeparator = numberFormat.NumberGroupSeparator;

            // Build a regex character class that allows digits + both separators
            string pattern = @"^[0-9" + Regex.Escape(decimalSeparator) + Regex.Escape(groupSeparator) + @"]*$";

            // If valid, return the input directly
            if (Regex.IsMatch(input, pattern))
            {
                return input;
            }

            // Otherwise remove the last character (invalid char)
            return input.Remove(input.Length - 1);
        }

    }

    /// <summary>
    /// Result of GetWordAtLocation: the trimmed word and its index range in the source.
    /// </summary>
    public class WordAndLocation
    {
        public int StartLocation = 0;
        public int EndLocation = 0;
        public string Word = "";
    }

    /// <summary>
    /// Result of ReplaceWordAtLocation; the locations refer to the new string.
    /// </summary>
    public class StringWithWordReplaced
    {
        public bool Success = false;
        public int StartLocation = 0;
        public int EndLocation = 0;
        public string Str = "";
    }
}
