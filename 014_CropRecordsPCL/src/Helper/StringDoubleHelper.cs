/*
 * Rounds a numeric string to 0–3 decimals in the current culture, and the "#" formats drop
 * trailing zeros: "2.50" with 2 gives "2.5", and "3.14159" with 3 gives "3.142". Unparsable text
 * and other decimal counts are returned unchanged.
 */
namespace CropRecordsPCL.Helper
{
    public static class StringDoubleHelper
    {
        public static string LimitDecimals(this string value, int decimals)
        {
            if (value == "")
            {
                return "";
            }

            var thisValue = 0d;
            if (double.TryParse(value, out thisValue))
            {
                if (decimals == 0)
                {
                    return thisValue.ToString("F0");
                }

                if (decimals == 1)
                {
                    return thisValue.ToString("0.#");
                }


                if (decimals == 2)
                {
                    return thisValue.ToString("0.##");
                }

                if (decimals == 3)
                {
                    return thisValue.ToString("0.###");
                }
            }

            return value;
        }
    }
}
