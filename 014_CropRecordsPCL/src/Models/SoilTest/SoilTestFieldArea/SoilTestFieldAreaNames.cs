/*
 * Supplies fixed soil-test field area names and maps single zone numbers to them. Five paired zone
 * names serve variable-rate sampling. The full list adds three landform names after those five.
 * Each list method builds a new list on every call, so a caller can change the result without
 * affecting later calls.
 */
using System.Collections.Generic;

namespace CropRecordsPCL.Models.SoilTest.SoilTestFieldArea
{
    public class SoilTestFieldAreaNames
    {
        public static List<string> GetVariableRateSoilTestFieldAreaNames()
        {
            List<string> SupportedSoilTestFieldAreaNames = [
                    "zone 1,2",
                    "zone 3,4",
                    "zone 5,6",
                    "zone 7,8",
                    "zone 9,10",
            ];
            return SupportedSoilTestFieldAreaNames;
        }

        public static List<string> GetAllStandardFieldAreaNames()
        {
            List<string> SupportedSoilTestFieldAreaNames = [
                    "zone 1,2",
                    "zone 3,4",
                    "zone 5,6",
                    "zone 7,8",
                    "zone 9,10",
                    "Knoll",
                    "Midslope",
                    "Depression",
            ];
            return SupportedSoilTestFieldAreaNames;
        }

        /// <summary>
        /// Maps a zone number given as text to the pair that contains it. For example, "7" or "8"
        /// gives "zone 7,8". Matching is exact, so " 7" or "07" finds no pair.
        /// </summary>
        public static string GetSoilTestFieldAreaNameFromZone(string zone)
        {
            switch (zone)
            {
                case "1":
                case "2":
                    return "zone 1,2";
                case "3":
                case "4":
                    return "zone 3,4";
                case "5":
                case "6":
                    return "zone 5,6";
                case "7":
                case "8":
                    return "zone 7,8";
                case "9":
                case "10":
                    return "zone 9,10";
                // Any other input, including numbers above 10 and null, yields an empty string
                // rather than throwing.
                default:
                    return "";
            }
        }
    }
}
