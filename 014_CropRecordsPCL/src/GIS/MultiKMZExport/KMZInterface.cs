/*
 * Packages a raster overlay as a KMZ archive. Callers first fill the properties: the destination,
 * a base name, the KML document, the PAM metadata, the image and up to three optional overlay
 * bitmaps. Save then writes doc.kml at the root of a temporary folder and everything else under
 * its "files" subfolder. It zips that folder into DestinationPath, either replacing an existing
 * archive or picking a numbered name. The Load methods instead read XML back from DestinationPath,
 * treated there as a file path.
 */
using System;
using System.IO;
using System.Threading;
using System.Xml.Serialization;
using CropRecordsPCL.Helper;
using CropRecordsPCL.Helper.SkiaSharp;
using NLog;
using SkiaSharp;

namespace CropRecordsPCL.GIS.MultiKMZExport
{
    public class KMZInterface
    {
        private readonly ISKBitmapPNGSaver _skBitmapPngSaver = new SKBitmapPngSaver();
        /// <summary>
        /// Save and CompressFiles use this as the output folder, while LoadPAM and Loadkmldoc open
        /// it as a file.
        /// </summary>
        public string DestinationPath { get; set; }
        /// <summary>
        /// This is sanitised for the PNG and sidecar names inside the archive, but used as given
        /// for the .kmz name unless an alternate name is supplied.
        /// </summary>
        public string filename { get; set; }
        public PAMDataset PAM { get; set; }
        public kml kmldoc { get; set; }
        public SKBitmap Image { get; set; }
        public SKBitmap SkiaSharpLegend { get; set; }
        public SKBitmap SkiaSharpCopyrightLegend { get; set; }
        public SKBitmap SkiaSharpSupplementaryTextOverlay { get; set; }

        #region Write Directories

        /// <summary>
        /// An empty alternateFileName keeps filename as the archive name. Only the legend's save
        /// result is checked; if that save fails, an exception is thrown before any archive is
        /// written.
        /// </summary>
        public void Save(bool overwrite, string alternateFileName)
        {
            using (var tempPath = new DisposableTempFilesFolder())
            {
                // The StreamWriter and PNG saves below do not create folders, so "files" has to
                // exist before they run.
                System.IO.Directory.CreateDirectory(Path.Combine(tempPath.FolderPath, "files"));
                Savekmldoc(tempPath.FolderPath);
                SavePAM(tempPath.FolderPath);
                SaveImagePng(tempPath.FolderPath);

                if (SkiaSharpLegend != null)
                {
                    if (!SaveLegendOverlayAsSkiaSharpPng(tempPath.FolderPath, SkiaSharpLegend))
                    {
                        throw new Exception("Failed to Save LegendOverlayAsSkiaSharpPNG");
                    }
                }

                if (SkiaSharpCopyrightLegend != null)
                {
                    SaveCopyrightOverlayAsSkiaSharpPng(tempPath.FolderPath);
                }

                if (SkiaSharpSupplementaryTextOverlay != null)
                {
                    SaveSupplementaryTextOverlayAsSkiaSharpPng(tempPath.FolderPath);
                }

                CompressFiles(tempPath.FolderPath, overwrite, alternateFileName);
            }
        }
            
        private void SavePAM(string path)
        {
            var serializer = new XmlSerializer(typeof(PAMDataset));
            var fixedFileName = FileNameCompatibility.MakeThisFileNameAcceptableToKMLMarkup(filename);
            // The sidecar is the PNG's name plus ".aux.xml", so it pairs with the image that
            // SaveImagePng writes under the same sanitised name.
            using var textWriter = new StreamWriter(Path.Combine(path, "files", $"{fixedFileName}.png.aux.xml"));
                serializer.Serialize(textWriter, PAM);
        }
        public void LoadPAM()
        {
            var serializer = new XmlSerializer(typeof(PAMDataset));
            using var textReader = new StreamReader(DestinationPath);
                PAM = (PAMDataset) serializer.Deserialize(textReader);
                textReader.Dispose();
        }
        static NLog.Logger _logger = NLog.LogManager.GetCurrentClassLogger();
        private void Savekmldoc(string path)
        {
            try {
                var serializer = new XmlSerializer(typeof(kml));
                using var textWriter = new StreamWriter(Path.Combine(path, "doc.kml"));
                serializer.Serialize(textWriter, kmldoc);
            }
            catch (IOException ex)
            {
                // Any failure writing doc.kml is logged and not rethrown, so Save goes on and can
                // zip an archive without a valid doc.kml.
                _logger.Warn(ex.Message.ToString);
            }
            catch (Exception ex)
            {
                _logger.Error(ex.Message.ToString);
            }
        }
        public void Loadkmldoc()
        {
            var serializer = new XmlSerializer(typeof(kml));
            using StreamReader textReader = new StreamReader(DestinationPath);
            kmldoc = (kml) serializer.Deserialize(textReader);
        }

        private void SaveImagePng(string tempPath)
        {
            var fixedFilename = FileNameCompatibility.MakeThisFileNameAcceptableToKMLMarkup(filename);
            // This uses the same sanitised name as the sidecar, giving "files/<name>.png".
            Bitmap_Helper.SaveSKBitmapAsPNG(Image, Path.Combine(tempPath, "files", fixedFilename + ".png"), 100);
        }

        private bool SaveLegendOverlayAsSkiaSharpPng(string tempPath, SKBitmap skiaSharpLegend)
        {
            var path = Path.Combine(tempPath, "files", "legend.png");
            return _skBitmapPngSaver.SaveSkBitMapAsPng(skiaSharpLegend, path, 100);
        }

        private void SaveCopyrightOverlayAsSkiaSharpPng(string tempPath)
        {
            var path = Path.Combine(tempPath, "files", "Copyright.png");
            _skBitmapPngSaver.SaveSkBitMapAsPng(SkiaSharpCopyrightLegend, path, 98);
        }

        private void SaveSupplementaryTextOverlayAsSkiaSharpPng(string tempPath)
        {
            var path = Path.Combine(tempPath, "files", "SupplementaryText.png");
            _skBitmapPngSaver.SaveSkBitMapAsPng(SkiaSharpSupplementaryTextOverlay, path, 98);
        }

        private void CompressFiles(string tempPath, bool overwrite, string alternateFileName)
        {
            int count = 0;
            // For example, if "a.kmz" and "a[0].kmz" both exist and overwrite is false, the loop
            // settles on "a[1].kmz".
            string zipNameToUse = alternateFileName != "" ? alternateFileName : filename;
            string destinationZipFilePath = Path.Combine(DestinationPath, zipNameToUse + ".kmz");

            if (!overwrite)
            {
                while (File.Exists(destinationZipFilePath))
                {
                    destinationZipFilePath = Path.Combine(DestinationPath, zipNameToUse + "[" + count + "]" + ".kmz");
                    count++;
                }
            }
            else if (File.Exists(destinationZipFilePath))
            {
                // ZipFile.CreateFromDirectory throws if the target file already exists, so the old
                // archive has to go first.
                File.Delete(destinationZipFilePath);
                Thread.Sleep(1000);
            }

            // Entry paths are relative to the temporary folder, so the archive holds doc.kml at
            // its root and the images under "files/".
            System.IO.Compression.ZipFile.CreateFromDirectory(tempPath, destinationZipFilePath);
        }

        #endregion
    }
}
