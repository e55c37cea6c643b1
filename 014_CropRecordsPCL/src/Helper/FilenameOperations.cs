/*
 * Inserts text between a file name and its extension, both for plain paths and for FileWritePath
 * pairs.
 */
using System.IO;
using CropRecordsPCL.Models.FileSync;

namespace CropRecordsPCL.Helper
{
    public class FilenameOperations
    {

        /// <summary>
        /// The result always joins the directory with a backslash. On Windows, "C:\data\map.kml"
        /// plus "_v2" gives "C:\data\map_v2.kml". A name with no directory, such as "map.kml",
        /// gives "map_v2.kml".
        /// </summary>
        public static string AppendToFilenameBeforeExtension(string filename, string thingToAppend)
        {
            string file = Path.GetFileName(filename);
            string filenamenoextension = Path.GetFileNameWithoutExtension(filename);
            string extension = Path.GetExtension(filename);
            string directory = Path.GetDirectoryName(filename);
            return (string.IsNullOrEmpty(directory) ? "" : directory + "\\") + filenamenoextension + thingToAppend + extension;
        }



		/// <summary>
		/// Applies the same insertion to the absolute path and to the relative path, and returns a
		/// new FileWritePath.
		/// </summary>
		public static FileWritePath AppendToFilenameBeforeExtension(FileWritePath fileWritePath, string thingToAppend)
		{
			
			string AbsolutePath = AppendToFilenameBeforeExtension(fileWritePath.FullPath, thingToAppend);
			string RelativePath = AppendToFilenameBeforeExtension(fileWritePath.RelativePath, thingToAppend);
			return new FileWritePath(AbsolutePath, RelativePath);
		}
    }
}
