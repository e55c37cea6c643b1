/*
 * Decodes the base64 payload of a data URL whose prefix names the given MIME type.
 */
using System;

namespace CropRecordsPCL.Helper;

public static class DataUrlUtil
{
    public static byte[] ParseDataUrlToBase64(string url, string mimeType)
    {
        string prefix = "data:" + mimeType + ";base64,";
        // The prefix must start at index 0, matched ordinally; anything else throws
        // ArgumentException.
        if (url.IndexOf(prefix, StringComparison.Ordinal) == 0)
        {
            string s = url;
            int prefixLength = prefix.Length;
            return Convert.FromBase64String(s.Substring(prefixLength, s.Length - prefixLength));
        }

        throw new ArgumentException("Invalid data URL format", "url");
    }

    public static byte[] ParsePngUrl(string url)
    {
        return ParseDataUrlToBase64(url, "image/png");
    }
}
