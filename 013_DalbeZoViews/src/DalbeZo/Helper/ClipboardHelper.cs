/*
 * Saves the clipboard's image as a PNG in the daily temp directory given by the DBInfo and returns
 * the file's full path. When the clipboard holds no image, or any step throws, it returns an empty
 * string instead.
 */
using System;
using System.Windows;
using System.Windows.Media.Imaging;
using CropRecordsClientDB;

namespace DalbeZo.Helper
{
    public class ClipboardHelper
    {
        public static string SaveClipBoardToTemporaryFile(
            DBInfo dbinfo)
        {
            try
            {
                Clipboard.ContainsImage();

                if (Clipboard.ContainsImage())
                {
                    BitmapSource source = Clipboard.GetImage();

                    var wrkDir = dbinfo.TempDirectoryDaily;

                    // The daily folder is created on first use, so the first paste of a day works
                    // without setup.
                    if (!System.IO.Directory.Exists(wrkDir))
                    {
                        System.IO.Directory.CreateDirectory(wrkDir);
                    }

                    // A new GUID name for each call keeps repeated pastes on the same day from
                    // overwriting one another.
                    var filename = $"{Guid.NewGuid()}.png";

                    var destination = System.IO.Path.Combine(wrkDir, filename);

                    using (var output = new System.IO.FileStream(destination, System.IO.FileMode.Create))
                    {
                        var encoder = new PngBitmapEncoder();
                        encoder.Frames.Add(BitmapFrame.Create(source));
                        encoder.Save(output);
                    }

                    return destination;
                }
            }
            catch (Exception ex)
            {
                ex.ToString();
            }

            return "";
        }
    }
}
