// Part of the Fonet stand-in: PDFsharp needs a font resolver off Windows. Every face asked for is
// drawn with one TrueType font of the machine (DejaVu Sans, Liberation Sans or Arial where there is
// one, else the first .ttf in the usual font folders).
using PdfSharp.Fonts;

namespace Fonet
{
    internal class SystemFontResolver : IFontResolver
    {
        public const string FamilyName = "FonetText";
        private static readonly string[] Preferred = { "DejaVuSans.ttf", "LiberationSans-Regular.ttf", "arial.ttf", "Arial.ttf" };
        private static byte[] _font;

        public FontResolverInfo ResolveTypeface(string familyName, bool isBold, bool isItalic)
        {
            return new FontResolverInfo(FamilyName);
        }

        public byte[] GetFont(string faceName)
        {
            return _font ??= File.ReadAllBytes(FindFontFile());
        }

        private static string FindFontFile()
        {
            string[] folders =
            {
                "/usr/share/fonts", "/usr/local/share/fonts", "/Library/Fonts", "/System/Library/Fonts",
                Environment.GetFolderPath(Environment.SpecialFolder.Fonts),
                Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.UserProfile), ".fonts")
            };
            List<string> files = folders.Where(f => f != "" && Directory.Exists(f))
                .SelectMany(f => Directory.EnumerateFiles(f, "*.ttf", SearchOption.AllDirectories)).ToList();
            foreach (string name in Preferred)
            {
                string file = files.FirstOrDefault(f => Path.GetFileName(f) == name);
                if (file != null)
                {
                    return file;
                }
            }
            return files.FirstOrDefault() ?? throw new FileNotFoundException("No TrueType font found on this machine for the PDF text.");
        }
    }
}
