using System.Linq;

namespace CropRecordsPCL.Helper
{
    public static class NumberWithUnitHelper
    {
        /// <summary>
        /// Splits a leading number from the text after it: "2Zn" gives (2, "Zn") and "0.5 B" gives
        /// (0.5, "B"). The number is parsed with the current culture.
        /// </summary>
        public static (double number, string unit) SplitNumberAndUnit(string text)
        {
            string number = new string(text.TakeWhile(c => char.IsDigit(c) || c == '.' || c == ',' || c == '-').ToArray());
            string unit = text.Substring(number.Length).Trim();
            return (double.Parse(number), unit);
        }
    }
}
