/*
 * Turns wildcard patterns into anchored, case-insensitive regular expressions and tests file names
 * against them after unifying slashes to backslashes. It also strips a parent folder to give a
 * relative path, creates the folders above a file before it is written, and reduces names to
 * allowed characters. None of the methods needs another to have run first.
 */
using CropRecordsPCL.Models;
using System;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;

namespace CropRecordsPCL.Helper
{
    public static class FilePaths_Helper
    {
        static Regex HasQuestionMarkRegEx = new Regex(@"\?", RegexOptions.None);
        static Regex IlegalCharactersRegex = new Regex(@"[\/:<>|""]", RegexOptions.None);
        static readonly Regex CatchExtentionRegex = new Regex(@"^\s*.+\.([^\.]+)\s*$", RegexOptions.None);
        /// <summary>
        /// Builds the regex from the escaped pattern in three passes. A doubled star becomes .* and
        /// so crosses folder separators. A single star becomes [a-z0-9_\.-]*, which stops at
        /// separators, spaces and other punctuation. A question mark becomes any one character. For
        /// example logs\**\*.txt becomes ^logs\\.*\\[a-z0-9_\.-]*\.txt$, which matches
        /// Logs\x\y\a.txt but not logs\x\a b.txt. A null pattern throws ArgumentNullException and a
        /// blank one throws ArgumentException.
        /// </summary>
        private static Regex Convert(string pattern)
        {

            if (pattern == null)
            {
                throw new ArgumentNullException();
            }
            pattern = pattern.Trim();
            if (pattern.Length == 0)
            {
                throw new ArgumentException("Pattern is empty.");
            }

            CatchExtentionRegex.IsMatch(pattern);

            // Doubled stars are replaced before single stars are handled; otherwise each of the
            // two stars would turn into the single-star class.
            string escapedPattern = System.Text.RegularExpressions.Regex.Escape(pattern).Replace(@"\*\*", ".*");

            // converted pattern is a "wildcard" or blob match,
            // so we want the input to match from beginning to end
            return new System.Text.RegularExpressions.Regex(
                       "^" +
                       System.Text.RegularExpressions.Regex.Replace(
                           System.Text.RegularExpressions.Regex.Replace(escapedPattern, @"\\\*", "[a-z0-9_\\.-]*"),
                           @"\\\?",
                           ".") +
                       "$",
                   RegexOptions.IgnoreCase
                );
        }

        public static bool CheckIfPatternMatches(string pattern, string FileName)
        {
            // Both the pattern and the name have forward slashes turned into backslashes, so a
            // pattern written with either separator matches names written with either. A null
            // argument throws on Replace.
            string fileNameFixedSlashes = FileName.Replace(@"/", @"\");
            return Convert(pattern.Replace(@"/", @"\")).IsMatch(fileNameFixedSlashes);
        }

        public static FilePathApp GetRelativePath(FilePathApp FullPath, FilePathApp ParentFolderPath)
        {
            // Removes every case-insensitive occurrence of the parent path, not only a leading
            // one, then trims leading backslashes and then leading slashes. For example,
            // C:\Farm\Maps\a.grd with parent c:\farm gives Maps\a.grd.
            return new FilePathApp(ReplaceCaseInsensitive(FullPath.ToString(), ParentFolderPath.ToString(), "").TrimStart('\\').TrimStart('/'));
        }

        public static string ReplaceCaseInsensitive(string input, string search, string replacement)
        {
            // The search text is escaped and each $ in the replacement is doubled, so both are
            // taken literally rather than as regex syntax or group references; all matches are
            // replaced.
            string result = Regex.Replace(
                input,
                Regex.Escape(search),
                replacement.Replace("$", "$$"),
                RegexOptions.IgnoreCase
            );
            return result;
        }

        public static void MakeFoldersIfTheyDontExist(string filename)
        {
            if (OperatingSystem.IsWindows() || OperatingSystem.IsLinux())
            {
                MakeFoldersIfTheyDontExist_WindowsLinux(filename);
            }
            else
            {
                MakeFoldersIfTheyDontExist_Legacy(filename);
            }
        }


        private static void MakeFoldersIfTheyDontExist_WindowsLinux(string filename)
        {
            string folder = Path.GetDirectoryName(filename);

            // If it's just a file in root with no folder component, nothing to do.
            if (string.IsNullOrEmpty(folder)) { return; }

            // CreateDirectory also creates every missing parent and leaves existing folders alone.
            // If the folder is still absent afterwards, the failure is logged and thrown with this
            // method's name and the folder.
            Directory.CreateDirectory(folder);

            if (!Directory.Exists(folder))
            {
                string message38 = (System.Reflection.MethodBase.GetCurrentMethod().DeclaringType.FullName + "." + System.Reflection.MethodBase.GetCurrentMethod().Name + ": ERROR: Cannot make folder " + folder);
                NLog.LogManager.GetCurrentClassLogger().Error(message38);
                throw new Exception(message38);
            }

            return;
        }

        /// <summary>
        /// This path splits on '\\' and '/'.
        /// </summary>
        private static void MakeFoldersIfTheyDontExist_Legacy(string filename)
        {
            // Splits on both separators and rebuilds each prefix with the platform separator,
            // skipping the last segment as the file name. For a/b/c.txt it checks a/ and then
            // a/b/. For /a/b.txt the first segment is empty, so the first prefix is the root.
            string[] arr = filename.Split('\\', '/');
            int sectionCount = arr.Count();
            string deeper = "";
            for (int i = 0; i < sectionCount - 1; i++)
            { // not including the file part at the end
                string str = arr[i];
                deeper = deeper + str + Path.DirectorySeparatorChar;

                if (!Directory.Exists(deeper))
                {
                    Directory.CreateDirectory(deeper);

                    if (!Directory.Exists(deeper))
                    {
                        string message38 = (System.Reflection.MethodBase.GetCurrentMethod().DeclaringType.FullName + "." + System.Reflection.MethodBase.GetCurrentMethod().Name + ": ERROR: Cannot make folder " + deeper);
                        NLog.LogManager.GetCurrentClassLogger().Error(message38);
                        throw new Exception(message38);
                    }
                }
            }
        }

        public static string RemoveInvalidCharactersFromFileSyncDirectoryName(string fileSyncDirectoryName)
        {
            System.Text.RegularExpressions.Regex rgx = new System.Text.RegularExpressions.Regex("[^a-zA-Z0-9_ -]");


            // Keeps only ASCII letters, digits, underscore, space and hyphen after trimming the
            // ends, and inner spaces stay. So "Field #7 / North" becomes "Field 7  North" with two
            // spaces.
            string output = rgx.Replace(fileSyncDirectoryName.Trim(), "");

            return output;
        }


        public static string RemoveSpecialCharactersFromFileName(string fileName)
        {
            //https://stackoverflow.com/questions/13278399/remove-all-special-characters-from-a-string

            // Let's just clean up the filename of anything we should care about.

           System.Text.RegularExpressions.Regex rgx = new System.Text.RegularExpressions.Regex("[^a-zA-Z0-9_' -]");


            // Uses the same filter as the directory-name version plus apostrophes. Dots are
            // removed too, so "O'Neil field.csv" becomes "O'Neil fieldcsv" and any extension is
            // lost.
            string output = rgx.Replace(fileName.Trim(), "");

            return output;
        }

        public static string MakeValidFileName(string name)
        {
            string invalidChars = System.Text.RegularExpressions.Regex.Escape(new string(System.IO.Path.GetInvalidFileNameChars()));

            // The first alternative takes a run of invalid characters that ends in trailing dots
            // at the end of the name; the second takes any other run of invalid characters. Each
            // match becomes one underscore, so under Windows rules "a:b." becomes "a_b_". The set
            // comes from the running platform.
            string invalidRegStr = string.Format(@"([{0}]*\.+$)|([{0}]+)", invalidChars);

            return System.Text.RegularExpressions.Regex.Replace(name, invalidRegStr, "_").Trim();
        }
    }
}
