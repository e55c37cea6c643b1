/*
 * Maps a plant group name to its default display color, either as a hex string or as a SkiaSharp
 * SKColor parsed from that string.
 */
using SkiaSharp;

namespace RenraTec.Colors
{
    public static class PlantGroupColors
    {
        #region Public Methods

        public static string GetDefaultColor(string plantGroup)
        {
            // Matching ignores case, so "Grain Legume" finds GrainLegume. Any unlisted name,
            // including an empty string, falls to Default, which has the same value as Other. A
            // null plantGroup throws here.
            switch (plantGroup.ToLowerInvariant())
            {
                case "broadleaf":
                    return BroadLeaf;

                case "cereal":
                    return Cereal;

                case "fallow":
                    return Fallow;

                case "grain legume":
                    return GrainLegume;

                case "forage legume":
                    return ForageLegume;

                case "grass":
                    return Grass;

                case "fruit":
                    return Fruit;

                case "nut":
                    return Nut;

                case "vegetable":
                    return Vegetable;

                case "viticulture":
                    return Viticulture;

                case "other":
                    return Other;

                default:
                    return Default;
            }
        }

        public static SKColor GetDefaultSkColor(string plantGroup)
        {
            // SKColor.Parse reads the hex string. Because the color fields are public and
            // writable, a replacement value that is not valid hex makes this throw.
            return SKColor.Parse(GetDefaultColor(plantGroup));
        }

        #endregion Public Methods

        #region Public Fields

        /// <summary>
        /// These are static and writable rather than const, so changing one alters the color both
        /// methods return from then on.
        /// </summary>
        public static string BroadLeaf = "#C4D4F3";
        public static string Cereal = "#B6D3B0";
        public static string Fallow = "#B7DDF3";
        public static string GrainLegume = "#EEB98A";
        public static string ForageLegume = "#B8E6D3";
        public static string Grass = "#D8CFA3";
        public static string Fruit = "#F3B3AC";
        public static string Nut = "#C9B28D";
        public static string Vegetable = "#E3E4B1";
        public static string Viticulture = "#CABCD2";
        public static string Other = "#C9C6C5";
        public static string Default = "#C9C6C5";

        #endregion Public Fields
    }
}
