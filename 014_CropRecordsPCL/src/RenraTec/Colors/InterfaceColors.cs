/*
 * Shared interface colors as hex strings; Transparent uses the eight-digit #AARRGGBB form with
 * alpha 00. The fields are static and writable, so assigning one changes that color everywhere it
 * is read afterwards.
 */
namespace RenraTec.Colors
{
    public static class InterfaceColors
    {
        #region Public Fields

        public static string OffWhite = "#F1F1F1";
        public static string WarmWhite = "#F6EDEA";
        public static string LightGrey = "#F0F0F0";
        public static string LightGreyAccent = "#C9C6C5";
        public static string MediumGrey = "#707070";
        public static string DarkGrey = "#4B4D50";
        public static string Orange = "#EA5725";
        public static string Red = "#FF3300";
        public static string SoftGreen = "#F1FDED";
        public static string SoftBlue = "#EDF3FD";
        public static string SoftRed = "#F6EDEA";
        public static string SoftYellow = "#FEEEC3";
        public static string Transparent = "#00FFFFFF";

        #endregion Public Fields
    }
}
