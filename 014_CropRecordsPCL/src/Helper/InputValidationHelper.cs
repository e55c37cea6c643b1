/*
 * Checks text typed by users, mostly with regular expressions anchored by ^ and $ so they must
 * match the whole string. ValidateInput reads the flags of an InputValidationType value and tries
 * each enabled format in turn: Int, then Double, then comma-separated number-letter pairs. When
 * AllowExtraSpaces is set it uses the space-tolerant pattern, and the first format that matches
 * gives true. The other helpers can also be called on their own, and FormatAsListOfNumbers turns a
 * comma-separated string into a sorted list without duplicates.
 */
using System.Globalization;
using System.Text.RegularExpressions;

namespace CropRecordsPCL.Helper;

public static class InputValidationHelper
{
    /// <summary>
    /// Empty text is decided by the EmptyString flag alone, before any pattern runs. Flags act as
    /// alternatives: with Int and Double both set, "12" passes the Int test, while "3.5" fails it
    /// and then passes the Double test. Without AllowExtraSpaces, " 12" fails every format.
    /// </summary>
    public static bool ValidateInput(string text, InputValidationType inputValidationType)
    {
        if (text == "")
        {
            return inputValidationType.HasFlag(InputValidationType.EmptyString);
        }

        if (inputValidationType.HasFlag(InputValidationType.Int))
        {
            if (inputValidationType.HasFlag(InputValidationType.AllowExtraSpaces))
            {
                if (IsIntAllowSpaces(text))
                {
                    return true;
                }
            }
            else
            {
                if (IsInt(text))
                {
                    return true;
                }
            }
        }
        if (inputValidationType.HasFlag(InputValidationType.Double))
        {
            if (inputValidationType.HasFlag(InputValidationType.AllowExtraSpaces))
            {
                if (IsDoubleAllowSpaces(text))
                {
                    return true;
                }
            }
            else
            {
                if (IsDouble(text))
                {
                    return true;
                }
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
        // Accepts an optional leading + or -, unlike IsDouble, which allows only -. The digit
        // count is not limited, so a value too large for int still passes.
        return Regex.Match(text, @"^(\+|-)?\d+$").Success;
    }
    public static bool IsIntAllowSpaces(string text)
    {
        return Regex.Match(text, @"^\s*(\+|-)?\d+\s*$").Success;
    }
    public static bool IsDouble(string text)
    {
        // A decimal point needs digits on both sides: "1.5" passes, while ".5", "1." and "+1"
        // fail. IsIntOrDouble uses the same pattern.
        return Regex.Match(text, @"^-?\d+(\.\d+)?$").Success;
    }
    public static bool IsDoubleAllowSpaces(string text)
    {
        return Regex.Match(text, @"^\s*-?\d+(\.\d+)?\s*$").Success;
    }
    public static bool IsIntOrDouble(string text)
    {
        return Regex.Match(text, @"^-?\d+(\.\d+)?$").Success;
    }
    public static bool IsListOfNumbers(this string text)
    {
        // Accepts the empty string or a single digit, or one number with an optional sign whose
        // decimal point may lead or trail, such as "-.5" or "3.". It also accepts a
        // comma-separated list of such numbers with at most one space after each comma, as in "1,
        // 2.5,-3".
        return Regex.Match(text, @"^((\d?)|(([-+]?\d+\.?\d*)|([-+]?\d*\.?\d+))|(([-+]?\d+\.?\d*\,\ ?)*([-+]?\d+\.?\d*))|(([-+]?\d*\.?\d+\,\ ?)*([-+]?\d*\.?\d+))|(([-+]?\d+\.?\d*\,\ ?)*([-+]?\d*\.?\d+))|(([-+]?\d*\.?\d+\,\ ?)*([-+]?\d+\.?\d*)))$").Success;
    }
    public static bool IsListOfIntegers(string text)
    {
        return Regex.Match(text, @"^([-+]?\d+(,[-+]?\d+)*)$").Success;
    }
    public static bool IsListOfIntegersAllowSpaces(string text)
    {
        // Spaces may come before the first number and around later ones, but not between the first
        // number and its comma: "1, 2 ,3" passes and "1 ,2" fails.
        return Regex.Match(text, @"^(\s*[-+]?\d+(,\s*[-+]?\d+\s*)*)$").Success;
    }
    public static bool IsListOfNumberLetterPairs(string text)
    {
        // Each item is exactly one digit followed by one non-digit character, as in "1a,2b"; "12a"
        // fails because its second character is a digit.
        return Regex.Match(text, @"^(\d\D(,\d\D)*)$").Success;
    }
    public static bool IsListOfNumberLetterPairsAllowSpaces(string text)
    {
        return Regex.Match(text, @"^(\s*\d\D(,\s*\d\D\s*)*)$").Success;
    }
    /// <summary>
    /// Each comma-separated piece is parsed with the invariant culture and NumberStyles.Any, so
    /// surrounding spaces are accepted. Pieces that fail to parse are skipped and exact duplicates
    /// are dropped, then the rest are sorted ascending and printed with at most three decimals.
    /// Example: "3, 1.5,x,3,2.0004" keeps 3, 1.5 and 2.0004 and returns "1.5,2,3". Distinct values
    /// that round to the same text, such as 2.0001 and 2.0002, both print as "2". Empty input, or
    /// input with no piece that parses, returns an empty string.
    /// </summary>
    public static string FormatAsListOfNumbers(this string listOfNumbersString)
    {
        var updatedList = new List<double>();
        if (listOfNumbersString != "")
        {
            try
            {
                var split = listOfNumbersString.Split(',');
                foreach (var strValue in split)
                {
                    var number = 0.0;
                    if (Double.TryParse(strValue, NumberStyles.Any, CultureInfo.InvariantCulture, out number) && !updatedList.Contains(number))
                    {
                        updatedList.Add(number);
                    }
                }
            }
            catch
            {
                return "";
            }
        }
        if (updatedList.Count == 0)
        {
            return "";
        }
        updatedList.Sort();
        var stringList = new List<string>();
        foreach (var number in updatedList)
        {
            stringList.Add(number.ToString("0.###", CultureInfo.InvariantCulture));
        }
        var text = "";
        if (stringList.Count > 0)
        {
            text = string.Join(",", stringList.ToArray());
        }
        return text;
    }
}
