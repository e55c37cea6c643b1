/*
 * Builds a FO.NET driver that renders PDFs with one extra TrueType font registered and embedded,
 * plus fixed document settings.
 */
using Fonet;
using Fonet.Render.Pdf;
using System.IO;

namespace CropRecordsPCL.Reports.Fonts
{
    public class HemiHeadFontLoader
    {
        /// <summary>
        /// Creates a FONET driver whose PDF renderer embeds the heading font
        /// </summary>
        public static FonetDriver MakeFonetDriver()
        {
            FonetDriver driver = FonetDriver.Make();


            // Fonts are embedded, metadata and passwords are left unset, and the print, modify,
            // copy and add flags and kerning are all off.
            var options = new PdfRendererOptions
            {
                Author = null,
                Subject = null,
                Title = null,

                OwnerPassword = null,
                UserPassword = null,

                FontType = FontType.Embed,

                EnablePrinting = false,
                EnableModify = false,
                EnableCopy = false,
                EnableAdd = false,

                Kerning = false
            };

            // The font is read from a fixed absolute path on the local disk.
            System.IO.FileInfo fontFile = new FileInfo($@"C:\CropRecordsByDate\20240116\hemi head bd it.ttf");

            options.AddPrivateFont(fontFile);

            // The driver renders with these options, including the registered font.
            driver.Options = options;

            return driver;



        }


    }
}
