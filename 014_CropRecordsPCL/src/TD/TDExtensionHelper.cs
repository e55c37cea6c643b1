/*
 * Classifies map files by extension and works out which sibling files belong with them. A static
 * table maps each main extension to its companion extensions, and a set of every companion
 * extension is built from it once. The Is* checks and GetFileType compare lowercased extensions
 * after stripping trailing .aux/.aux.xml suffixes. GetFileSet scans a directory for files that
 * share a base name, while GetRequiredFileSetPaths builds companion paths without touching the
 * disk.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace CropRecordsPCL.TD
{
    public static class TDExtensionHelper
    {
        public static class SupportedFileTypes
        {
            public const string KMZ = ".kmz";
            public const string KML = ".kml";
            public const string GRD = ".grd";
            public const string BMP = ".bmp";
            public const string TIF = ".tif";
            public const string TIFF = ".tiff";
            public const string SHP = ".shp";
            public const string CSV = ".csv";
        }

        public static class SupportedCompanionFileTypes
        {
            public const string DBF = ".dbf";
            public const string PRJ = ".prj";
            public const string COL_TAB = ".col_tab";
            public const string BPW = ".bpw";
            public const string PELDANEX_VAF = ".peldanex_vaf";
            public const string GDW = ".gdw";
        }

        /// <summary>
        /// The union of all companion lists, including .tfw, .img_sta and .shx, which have no named
        /// constant; filled once in the static constructor.
        /// </summary>
        private static readonly HashSet<string> CompanionFileTypes;

        private static Dictionary<string, List<string>> FileTypes { get; }

        static TDExtensionHelper()
        {
            // Keys are the main types, and each list names the companions that go with that type,
            // empty when none is expected.
            FileTypes = new Dictionary<string, List<string>>
            {
                { SupportedFileTypes.KMZ, new List<string>() },
                { SupportedFileTypes.KML, new List<string>() },
                { SupportedFileTypes.GRD, new List<string> { SupportedCompanionFileTypes.GDW, SupportedCompanionFileTypes.COL_TAB } },
                { SupportedFileTypes.BMP, new List<string> { SupportedCompanionFileTypes.BPW, SupportedCompanionFileTypes.PRJ } },
                { SupportedFileTypes.TIF, new List<string> { ".tfw", ".img_sta" } },
                { SupportedFileTypes.TIFF, new List<string> { ".tfw", ".img_sta" } },
                { SupportedFileTypes.SHP, new List<string> { ".shx", SupportedCompanionFileTypes.DBF, SupportedCompanionFileTypes.PRJ, SupportedCompanionFileTypes.PELDANEX_VAF } },
                { SupportedFileTypes.CSV, new List<string>() },
            };

            CompanionFileTypes = new HashSet<string>();

            foreach (KeyValuePair<string, List<string>> keyValue in FileTypes)
            {
                CompanionFileTypes.UnionWith(keyValue.Value);
            }
        }

        public static List<string> GetSupportedFileTypes()
        {
            return FileTypes.Select(x => x.Key).ToList();
        }

        private static List<string> GetFileSetExtensions(string ext)
        {
            // Unknown extensions get a fresh empty list; known ones return the table's own list.
            return FileTypes.TryGetValue(ext, out List<string> fileSetExts) ? fileSetExts : new List<string>();
        }

        public static bool IsSupportedFileType(this string path)
        {
            // Only main types count, so 'map.TIF' is supported but 'map.dbf' is not. Suffixes are
            // stripped before lowercasing, so 'map.tif.AUX' is not recognized.
            return FileTypes.ContainsKey(Path.GetExtension(TrimExtraExtensions(path).ToLower()));
        }

        public static bool IsCompanionFileType(string path)
        {
            // No aux stripping happens here, so 'map.dbf.aux' is not a companion.
            return CompanionFileTypes.Contains(Path.GetExtension(path).ToLower());
        }

        private static bool IsFileWithAux(string expectedPath, string actualPath)
        {
            // Exact, case-sensitive comparison against the two aux names.
            return actualPath == expectedPath + ".aux" || actualPath == expectedPath + ".aux.xml";
        }

        public static bool IsKml(string path)
        {
            return GetFileType(path) == SupportedFileTypes.KML;
        }

        public static bool IsKmz(string path)
        {
            return GetFileType(path) == SupportedFileTypes.KMZ;
        }

        public static bool IsShp(this string path)
        {
            return GetFileType(path) == SupportedFileTypes.SHP;
        }

        public static bool IsBmp(this string path)
        {
            return GetFileType(path) == SupportedFileTypes.BMP;
        }

        public static bool IsTif(this string path)
        {
            return GetFileType(path) == SupportedFileTypes.TIF || GetFileType(path) == SupportedFileTypes.TIFF;
        }

        public static bool IsGrd(this string path)
        {
            return GetFileType(path) == SupportedFileTypes.GRD;
        }

        public static bool IsDbf(this string path)
        {
            // Companion checks work because GetFileType also accepts companion extensions.
            return GetFileType(path) == SupportedCompanionFileTypes.DBF;
        }

        public static bool IsPeldanexVaf(this string path)
        {
            return GetFileType(path) == SupportedCompanionFileTypes.PELDANEX_VAF;
        }

        public static bool IsColTab(this string path)
        {
            return GetFileType(path) == SupportedCompanionFileTypes.COL_TAB;
        }

        public static bool IsBpw(string path)
        {
            return GetFileType(path) == SupportedCompanionFileTypes.BPW;
        }

        public static bool IsGdw(this string path)
        {
            return GetFileType(path) == SupportedCompanionFileTypes.GDW;
        }

        public static bool IsKeyholeMarkup(this string path)
        {
            return IsKml(path) || IsKmz(path);
        }

        /// <summary>
        /// Gets a list of all allowable files that might represent a map.
        /// </summary>
        /// <remarks>
        /// This requires a file come from a directory. E.g. "C:/example/my_file.ext" or "C:/example/my_file".
        /// </remarks>
        /// <param name="filePath"></param>
        /// <returns></returns>
        public static List<string> GetFileSet(string filePath)
        {
            var fileSet = new List<string>();
            // The base name and extension are lowercased so the matching below ignores case.
            string @ext = Path.GetExtension(filePath).ToLowerInvariant();
            string fileName = Path.GetFileNameWithoutExtension(filePath).ToLowerInvariant();

            // Get all files that match the name, or are .aux/.aux.xml files for this filePath
            foreach (var fileMatch in Directory
                .GetFiles(Path.GetDirectoryName(filePath), "*.*", SearchOption.TopDirectoryOnly)
                .Where(x =>
                    Path.GetFileNameWithoutExtension(x).ToLowerInvariant() == fileName ||
                    Path.GetFileName(x).ToLowerInvariant() == fileName + @ext + ".aux.xml" ||
                    Path.GetFileName(x).ToLowerInvariant() == fileName + @ext + ".aux"))
            {
                // Add the file to the bundle list if any of the following are true
                // - Extension is ".xml" or ".aux"
                // - Extensions match
                // - Other extension can be matched as a companion to main extension
                string auxExt = Path.GetExtension(fileMatch).ToLowerInvariant();
                // For 'C:/d/Map.shp', the files map.shp, map.dbf, map.shx, map.prj and
                // map.shp.aux.xml are kept. map.tif is dropped, because .tif is neither .shp nor
                // one of its companions, and any same-named .xml is kept as well. The requested
                // file is in the result whenever it exists in the directory.
                if (auxExt == ".xml" || auxExt == ".aux")
                {
                    fileSet.Add(fileMatch);
                }
                else if (@ext == auxExt || (FileTypes.TryGetValue(@ext, out List<string> companionTypes) && companionTypes.Contains(auxExt)))
                {
                    fileSet.Add(fileMatch);
                }
            }

            return fileSet;
        }

        /// <summary>
        /// Gets a list of file paths that are required for a specific file to be opened.
        /// </summary>
        /// <param name="path"></param>
        /// <returns></returns>
        public static HashSet<string> GetRequiredFileSetPaths(string path)
        {
            var fileSetPath = new HashSet<string>();
            // Keeps the caller's casing; the extension is lowercased only for the companion
            // lookup, so uppercase extensions like ".TIF" still match.
            string originalPath = TrimExtraExtensions(path);
            string ext = Path.GetExtension(originalPath);
            string filepath = Path.GetFileNameWithoutExtension(originalPath);
            // The directory prefix is what remains after the base name and extension.
            // 'C:/d/Map.TIF' has length 12, base 'Map' has 3 and '.TIF' has 4, leaving 5
            // characters, 'C:/d/'. The clamp keeps Substring from seeing a negative length.
            int directoryLength = originalPath.Length - filepath.Length - ext.Length;
            string directory = originalPath.Substring(0, (directoryLength < 0) ? 0 : directoryLength);

            // Only companion paths are produced, never the main file: the example gives
            // 'C:/d/Map.tfw' and 'C:/d/Map.img_sta'. Unknown extensions give an empty set.
            foreach (string item in GetFileSetExtensions(ext.ToLower()))
            {
                fileSetPath.Add(directory + filepath + item);
            }

            return fileSetPath;
        }

        private static string TrimExtraExtensions(string path)
        {
            // EndsWith is case-sensitive. When a suffix is stripped, GetFileNameWithoutExtension
            // also drops the directory, so 'C:/d/map.tif.aux.xml' becomes 'map.tif.aux' and then
            // 'map.tif'.
            if (path.EndsWith(".aux.xml"))
            {
                path = Path.GetFileNameWithoutExtension(path);
            }

            if (path.EndsWith(".aux"))
            {
                path = Path.GetFileNameWithoutExtension(path);
            }

            return path;
        }

        public static string GetFileType(string path)
        {
            // Returns the lowercased extension when it is a main or companion type, and otherwise
            // the empty string. 'X.DBF' gives '.dbf', 'a.shx' gives '.shx', and 'a.txt' gives the
            // empty string.
            string ext = Path.GetExtension(TrimExtraExtensions(path).ToLower());
            return FileTypes.ContainsKey(ext) || CompanionFileTypes.Contains(ext) ? ext : string.Empty;
        }
    }
}
