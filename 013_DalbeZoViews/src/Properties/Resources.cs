/*
 * Supplies the images and text the screens ask for by name. Every image property builds a new 16
 * by 16 bitmap on each read, and the icon properties turn such a bitmap into an icon, so callers
 * never share an instance.
 */
using System.Drawing;

namespace DalbeZo.Properties
{
    /// <summary>
    /// The program's images (toolbar and button art) and release notes. The art is not shipped:
    /// each image is a blank placeholder of its toolbar size.
    /// </summary>
    public static class Resources
    {
        /// <summary>
        /// Each call returns a separate Bitmap, so a caller may dispose the one it got without
        /// affecting any other read.
        /// </summary>
        private static Bitmap Blank() => new Bitmap(16, 16);

        /// <summary>
        /// The icon is made from a bitmap handle through GetHicon, so it takes the 16 by 16 size of
        /// Blank.
        /// </summary>
        private static Icon BlankIcon() => Icon.FromHandle(Blank().GetHicon());

        public static string ReleaseNotes => "";

        public static Bitmap Add => Blank();

        public static Bitmap ArrowDown => Blank();

        public static Bitmap ArrowUp => Blank();

        public static Bitmap BlueX11 => Blank();

        public static Bitmap EditText1 => Blank();

        public static Bitmap LeftArrow32 => Blank();

        public static Bitmap Printer10 => Blank();

        public static Bitmap RightArrow32 => Blank();

        public static Bitmap Tools => Blank();

        public static Bitmap UpArrow32 => Blank();

        public static Bitmap _108_14 => Blank();

        public static Bitmap _110_15 => Blank();

        public static Bitmap _240 => Blank();

        public static Bitmap application_view_list => Blank();

        public static Bitmap calendar => Blank();

        public static Bitmap checkbox_checked => Blank();

        public static Bitmap checkbox_invisible => Blank();

        public static Bitmap checkbox_unchecked => Blank();

        public static Bitmap cross => Blank();

        public static Bitmap disk => Blank();

        public static Bitmap flag_blue => Blank();

        public static Bitmap help2_16x16 => Blank();

        public static Bitmap list_add_3 => Blank();

        public static Bitmap plus1 => Blank();

        public static Bitmap printer_dot_matrix => Blank();

        public static Bitmap tree1 => Blank();

        /// <summary>
        /// These three go through BlankIcon, so they return Icon rather than Bitmap like the
        /// properties above.
        /// </summary>
        public static Icon Document => BlankIcon();

        public static Icon Folder_2 => BlankIcon();

        public static Icon welsarex_icon => BlankIcon();
    }
}
