/*
 * Checks input text against simple formats using anchored regular expressions, and normalises
 * comma-separated number lists. ValidateInput reads the flags of an InputValidationType and
 * accepts the text if any enabled format matches. When AllowExtraSpaces is set, it uses the
 * whitespace-tolerant variant of each check. FormatAsListOfNumbers reformats a list rather than
 * validating it.
 */
using CropRecordsPCL.Helper;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Text.RegularExpressions;

namespace CropRecordsClientDB
{
    public static class InputValidationHelper
    {
        public static bool ValidateInput(string text, InputValidationType inputValidationType)
        {
         
            // Empty text is decided by the EmptyString flag alone and never reaches the format
            // checks.
            if (text == "")
            {

                return inputValidationType.HasFlag(InputValidationType.EmptyString);
     
            }
            // Flags act as alternatives: with Int and Double both set, "2.5" fails Int but passes
            // Double, so the result is true.
            if (inputValidationType.HasFlag(InputValidationType.Int))
            {
                if (inputValidationType.HasFlag(InputValidationType.AllowExtraSpaces))
                {
                    if (IsIntAllowSpaces(text)) return true;
                }
                else
                {
                    if (IsInt(text)) return true;
                }

            }
            if (inputValidationType.HasFlag(InputValidationType.Double))
            {
                if (inputValidationType.HasFlag(InputValidationType.AllowExtraSpaces))
                {
                    if (IsDoubleAllowSpaces(text)) return true;
                }
                else
                {
                    if (IsDouble(text)) return true;
                }
            }

            if (inputValidationType.HasFlag(InputValidationType.CommaSeparatedLetterNumberPairs))
            {
                if (inputValidationType.HasFlag(InputValidationType.AllowExtraSpaces))
                {
                    if (IsListOfNumberLetterPairsAllowSpaces(text))
                    {
                        return true;
                    }

                }
                else
                {
                    if (IsListOfNumberLetterPairs(text))
                    {
                        return true;
                    }
                }
            }
            return false;
        }

        public static bool IsInt(string text)
        {
            // An optional sign, then digits only: "+12" passes, while " 12" and "1.0" fail.
            Match m = Regex.Match(text, @"^(\+|-)?\d+$");
            return m.Success;
        }
        public static bool IsIntAllowSpaces(string text)
        {
            Match m = Regex.Match(text, @"^\s*(\+|-)?\d+\s*$");
            return m.Success;
        }

        public static bool IsDouble(string text)
        {
            // Digits are required before the point, and after it when it is present; no plus sign
            // is allowed. "-1.25" passes, while ".5", "1." and "+2" fail.
            Match m = Regex.Match(text, @"^-?\d+(\.\d+)?$");
            return m.Success;
        }
        public static bool IsDoubleAllowSpaces(string text)
        {
            Match m = Regex.Match(text, @"^\s*-?\d+(\.\d+)?\s*$");
            return m.Success;
        }
        public static bool IsIntOrDouble(string text)
        {
            // This accepts an optional minus sign, digits and an optional decimal part, e.g.
            // "-1.5".
            Match m = Regex.Match(text, @"^-?\d+(\.\d+)?$");
            return m.Success;
        }

        public static bool IsListOfNumbers(string text)
        {
            // Also matches the empty string and a lone digit. Otherwise it takes numbers separated
            // by commas, each comma optionally followed by one space: "1.5, -2,.3" passes, while
            // "1,  2" fails.
            Match m = Regex.Match(text, @"^((\d?)|(([-+]?\d+\.?\d*)|([-+]?\d*\.?\d+))|(([-+]?\d+\.?\d*\,\ ?)*([-+]?\d+\.?\d*))|(([-+]?\d*\.?\d+\,\ ?)*([-+]?\d*\.?\d+))|(([-+]?\d+\.?\d*\,\ ?)*([-+]?\d*\.?\d+))|(([-+]?\d*\.?\d+\,\ ?)*([-+]?\d+\.?\d*)))$");

            return m.Success;
        }
        public static bool IsListOfIntegers(string text)
        {
            // Comma-separated integers with optional signs and no whitespace, e.g. "1,-2,+3".
            Match m = Regex.Match(text, @"^([-+]?\d+(,[-+]?\d+)*)$");

            return m.Success;
        }
        public static bool IsListOfIntegersAllowSpaces(string text)
        {
            // Whitespace may come before every item and after any item past the first: "1, 2 "
            // passes, while "1 ,2" and "1 " fail.
            Match m = Regex.Match(text, @"^(\s*[-+]?\d+(,\s*[-+]?\d+\s*)*)$");

            return m.Success;

        }
        public static bool IsListOfNumberLetterPairs(string text)
        {
            // Each item is exactly one digit followed by one non-digit, which may also be a space
            // or punctuation: "3a,5b" passes, while "12a" fails.
            Match m = Regex.Match(text, @"^(\d\D(,\d\D)*)$");
            return m.Success;
        }
        public static bool IsListOfNumberLetterPairsAllowSpaces(string text)
        {
            Match m = Regex.Match(text, @"^(\s*\d\D(,\s*\d\D\s*)*)$");

            return m.Success;

        }

        /// <summary>
        /// For example, " 3,1.50,abc,3" gives "1.5,3": surrounding spaces are accepted, "abc" is
        /// dropped, the duplicate 3 is removed, and values are sorted ascending and printed with at
        /// most three decimals in the invariant culture.
        /// </summary>
        public static string FormatAsListOfNumbers(string listOfNumbersString)
        {

            var t_listOfNumbers = new List<double>();
            if (listOfNumbersString != "")
            {
                try
                {
                    var t_array = listOfNumbersString.Split(',');
                    foreach (var c in t_array)
                    {
                        double t_number = 0;
                        if (double.TryParse(c, NumberStyles.Float | NumberStyles.AllowThousands, CultureInfo.InvariantCulture, out t_number))
                        {
                            // Duplicates are compared before rounding, so 1.0001 and 1.0004 are
                            // both kept and both print as "1".
                            if (!t_listOfNumbers.Contains(t_number))
                            {
                                t_listOfNumbers.Add(t_number);
                            }
                        }
                    }
                }
                catch
                {
                   
                    return "";
                }
            }

            // Empty input and input where no item parses both give "".
            if (t_listOfNumbers.Count == 0)
            {
                return ("");
            }

            t_listOfNumbers.Sort();

            var formattedNumbers = new List<string>();
            foreach (var d in t_listOfNumbers)
            {
                formattedNumbers.Add(d.ToString("0.###", CultureInfo.InvariantCulture));
            }
            var t_listOfNumbersString = "";
            if (formattedNumbers.Count > 0)
            {
                t_listOfNumbersString = string.Join(",", formattedNumbers.ToArray());


            }
            return t_listOfNumbersString;
        }

    }
}
