/*
 * Converts map files to JPEG images on disk, and each method returns whether it produced output.
 * Shape files are loaded through the injected CRGIS with their sibling .dbf and .peldanex_vaf
 * files, rendered through CRGISOverlay and saved as JPEG. KMZ files are opened as zip archives,
 * and their PNG entries are re-encoded as JPEG on a white background.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using SkiaSharp;
using CropRecordsPCL.Models;

namespace CropRecordsPCL.GIS
{
    [SRDISingleton]
    public class CRGIS_ToJpgConverters
    {
        private CRGIS cap;

        public CRGIS_ToJpgConverters(CRGIS crgis)
        {
            cap = crgis;
        }

        public bool SHP_to_JPG(string sourceSHPPath, string destinationPath)
        {
            bool ret = false;
            FileInfo sourceinfo = new FileInfo(sourceSHPPath);

            // Only an existing file with a .shp extension, in any letter case, is converted;
            // otherwise false is returned and the destination is left untouched.
            if (sourceinfo.Exists && sourceinfo.Extension.ToLower().Replace(".", "") == "shp")
            {
                // The companion files share the base name; CRGIS.LoadShapeFile skips either one
                // when it is missing.
                var dbf = sourceinfo.FullName.Replace(sourceinfo.Extension, ".dbf");
                var gktvaf = sourceinfo.FullName.Replace(sourceinfo.Extension, ".peldanex_vaf");
                var sfpoly = cap.LoadShapeFile(new FilePathApp(sourceSHPPath), new FilePathApp(dbf), new FilePathApp(gktvaf));
                var image_fact = new GIS.CROverlayImage_Factory();
                var oi = new GIS.CRGISOverlay(image_fact);
                oi.AddShapeFile(sfpoly);
                // The shape file's own styling is the base style. Success is judged by the
                // destination file existing after the save.
                var image = oi.GenerateImage(sfpoly.CR_PELDANEX_VAF);
                image.SaveAsJpg(destinationPath);
                if (File.Exists(destinationPath))
                {
                    ret = true;
                }
            }
            return ret;
        }

        public bool KMZ_to_JPG(string sourceSHPPath, string destinationPath)
        {
            bool ret = false;
            FileInfo sourceinfo = new FileInfo(sourceSHPPath);

            // Every entry whose name ends in lowercase .png is written to the same destination
            // path, so with several PNGs the last one wins; with none, false is returned.
            using (ZipArchive zip = ZipFile.OpenRead(sourceSHPPath))
            {
                foreach (var item in zip.Entries)
                {
                    if (item.Name.EndsWith(".png"))
                    {
                        var name = item.Name;

                        using (var stream = item.Open())
                        using (var bitmap = SKBitmap.Decode(stream))
                        {
                            // JPEG has no alpha channel, so the PNG is drawn over a white canvas
                            // before encoding.
                            var surface = SKSurface.Create(new SKImageInfo(bitmap.Width, bitmap.Height));
                            var canvas = surface.Canvas;
                            canvas.Clear(SKColors.White); // or SKColors.Transparent
                            canvas.DrawBitmap(bitmap, 0, 0);
                            using (Stream ms1 = surface.Snapshot().Encode(SKEncodedImageFormat.Jpeg, 100).AsStream())
                            {
                                var ms = new MemoryStream();
                                ms1.CopyTo(ms);
                                using (var binaryReader = new BinaryReader(ms))
                                {
                                    byte[] bytes = ms.ToArray();
                                    File.WriteAllBytes(destinationPath, bytes);
                                    ret = true;
                                }
                            }
                        }
                    }
                }
            }

            return ret;
        }
    }
}
