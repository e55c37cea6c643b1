using System.IO;

namespace CropRecordsPCL.Helper
{
    public class FileNameCompatibility
    {
        //For some reason when exporting to shp from ESRI/KML, 
        //will error out if a KML description contains one of these special UTF characters. ESRI will complain KML
        //is not well-formatted, and then that the shapefile is blank (ie, contains no data are represented)
        public static string MakeThisFileNameAcceptableToKMLMarkup(string filename)
        {
            filename = filename.Replace("%", "Percent");

            return filename;
        }

        /// <summary>
        /// Shortens the name to 255 characters while keeping the extension, then replaces
        /// characters Windows rejects with underscores and trims one trailing space and one
        /// trailing period.
        /// </summary>
        public static string MakeThisFileNameAcceptableToAllOperatingSystems(string filename)
        {
            //first, shorten the filename, then remove illegal characters

            string New = filename;
            /* https://support.microsoft.com/en-us/help/3199607/path-and-file-name-restrictions-removed-in-onedrive-for-windows-version-18.033.0206.0001 */
            int maxpath = 260; //windows 10. Not sure about others.
            maxpath = 255;

            if (New.Length > maxpath)
            {
                string ext = Path.GetExtension(New);
                // For example, a 300-character name ending in ".txt" keeps its first 251
                // characters plus ".txt".
                New = New.Substring(0, maxpath - ext.Length) + New.Substring(New.Length - ext.Length);
            }

            //prefer underscore over percent
            New = New.Replace("<", "_");
                New = New.Replace(">", "_");
                New = New.Replace(":", "_");
                New = New.Replace("\"", "_");
                // Slashes and backslashes are replaced too, so a full path passed in becomes a
                // single file name.
                New = New.Replace("/", "_");
                New = New.Replace("\\", "_");
                New = New.Replace("|", "_");
                New = New.Replace("?", "_");
                New = New.Replace("*", "_");

                //Windows does not accept file names ending in a space or a period
                if (New.EndsWith(" "))
                {
                    New = New.Substring(0, New.Length - 1);
                }
                if (New.EndsWith("."))
                {
                    New = New.Substring(0, New.Length - 1);
                }
                string filename1 = Path.GetFileName(New);
                if (filename1.StartsWith("."))
                {
                    New = Path.GetDirectoryName(New) + filename1.Substring(1);
                }

            return New;
        }
    }
}
