/*
 * Reformats number strings to a given count of decimals. LimitDecimals drops trailing zeros, while
 * ExactDecimals pads with them. An empty string, text that does not parse, and decimal counts
 * outside 0 to 3 are returned unchanged. Parsing and formatting follow the current culture.
 */
namespace CropRecordsPCL.Helper
{
    public static class DoubleString_Helper
    {
        /// <summary>
        /// Example: "2.500" with 2 decimals gives "2.5", and "2.456" with 2 gives "2.46".
        /// </summary>
        public static string LimitDecimals(string value, int decimals)
        {
            if (value == "")
            {
                return "";
            }

            double val = 0;
            if (double.TryParse(value, out val))
            {
                if (decimals == 0)
                {
                    // F0 rounds to a whole number, for example "2.7" gives "3".
                    return val.ToString("F0");
                }
                else if (decimals == 1)
                {
                    return val.ToString("0.#");
                }
                else if (decimals == 2)
                {
                    return val.ToString("0.##");
                }
                else if (decimals == 3)
                {
                    return val.ToString("0.###");
                }
                else
                {
                    return value;
                }
            }
            else
            {
                return value;
            }
        }

        /// <summary>
        /// Example: "2.5" with 2 decimals gives "2.50", and "2.456" with 1 gives "2.5".
        /// </summary>
        public static string ExactDecimals(string value, int decimals)
        {
            if (value == "")
            {
                return "";
            }

            double val = 0;
            if (double.TryParse(value, out val))
            {
                if (decimals == 0)
                {
                    return val.ToString("F0");
                }
                else if (decimals == 1)
                {
                    return val.ToString("0.0");
                }
                else if (decimals == 2)
                {
                    return val.ToString("0.00");
                }
                else if (decimals == 3)
                {
                    return val.ToString("0.000");
                }
                else
                {
                    return value;
                }
            }
            else
            {
                return value;
            }
        }
    }
}
