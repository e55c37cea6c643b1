using System.Text;
using System.Text.RegularExpressions;

namespace CropRecordsPCL.Helper;

public static class UnicodeStringExtensions
{
    public static string EncodeNonAsciiCharacters(this string value)
    {
        var sb = new StringBuilder();
        foreach (var c in value)
            if (c > 127)
            {
                // This character is too big for ASCII
                var encodedValue = "\\u" + ((int)c).ToString("x4");
                sb.Append(encodedValue);
            }
            else
            {
                sb.Append(c);
            }

        return sb.ToString();
    }

    public static string DecodeEncodedNonAsciiCharacters(this string value)
    {
        return Regex.Replace(
            value,
            @"\\u(?<Value>[a-fA-F0-9]{4})",
            m => ((char)int.Parse(m.Groups["Value"].Value, System.Globalization.NumberStyles.HexNumber)).ToString());
    }
}
