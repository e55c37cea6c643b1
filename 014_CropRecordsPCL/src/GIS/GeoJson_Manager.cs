/*
 * Zips a .jgw world file with its matching .jpg, .jpeg and .prj files, where they exist, into a
 * new folder under the temp directory, and returns the zip path. It returns "" when the file is
 * missing, is not .jgw, or no zip file results.
 */
using CropRecordsPCL.Helper;


namespace CropRecordsPCL.GIS
{
    public static class GeoJson_Manager
    {
        public static string PackageGeoJson(string filepath, string tempDirectoryPath)
        {
            var fi = new FileInfo(filepath);
            if (!fi.Exists) { return ""; }
            string extension = fi.Extension;
            if (extension.ToLower() != ".jgw") { return ""; }
            string name = fi.Name;
            // Each call gets its own GUID folder under jgwzips; the zip keeps the full file name,
            // so "field.jgw" becomes "field.jgw.zip".
            string zipPath = Path.Combine(Path.Combine(tempDirectoryPath, "jgwzips", Guid.NewGuid().ToString()), name + ".zip");
            var files = new List<FileInfo>();
            files.Add(fi);
            // Replace swaps every occurrence of the extension text in the path, not only the one
            // at the end.
            string jpgpath = filepath.Replace(extension, ".jpg");
            string jpegpath = filepath.Replace(extension, ".jpeg");
            string prjpath = filepath.Replace(extension, ".prj");
            var jpgfi = new FileInfo(jpgpath);
            if (jpgfi.Exists) { files.Add(jpgfi); }
            var jpegfi = new FileInfo(jpegpath);
            if (jpegfi.Exists) { files.Add(jpegfi); }
            var prjfi = new FileInfo(prjpath);
            if (prjfi.Exists) { files.Add(prjfi); }
            var zipfi = CropRecordsZip.ZipFiles(files, zipPath);
            if (!zipfi.Exists) { return ""; }
            return zipPath;
        }
    }
}
