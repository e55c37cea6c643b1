/*
 * Defines a fixed set of named OxyPlot colors as static readonly fields, created once when the
 * class is first used. Every color is built with FromArgb and alpha 255, so all are fully opaque;
 * the other three arguments are the red, green and blue components.
 */
using OxyPlot;

namespace DalbeZo.Views.SWATMaps.SWATMapsWorkFlow
{
    public class OxyColorPalette
    {
        public static readonly OxyColor OxyBlue = OxyColor.FromArgb(255, 57, 106, 177);
        public static readonly OxyColor OxyOrange = OxyColor.FromArgb(255, 218, 124, 48);
        public static readonly OxyColor OxyBrightLimeGreen = OxyColor.FromArgb(255, 62, 170, 81);
        public static readonly OxyColor OxyLimeGreen = OxyColor.FromArgb(255, 62, 160, 81);
        public static readonly OxyColor OxyGreen = OxyColor.FromArgb(255, 62, 150, 81);
        public static readonly OxyColor OxyRed = OxyColor.FromArgb(255, 204, 37, 41);
        public static readonly OxyColor OxyGrey = OxyColor.FromArgb(255, 57, 106, 177);
        public static readonly OxyColor OxyPurple = OxyColor.FromArgb(255, 218, 124, 48);
        public static readonly OxyColor OxyDarkRed = OxyColor.FromArgb(255, 62, 150, 81);
        public static readonly OxyColor OxyMustard = OxyColor.FromArgb(255, 204, 37, 41);

    }
}
