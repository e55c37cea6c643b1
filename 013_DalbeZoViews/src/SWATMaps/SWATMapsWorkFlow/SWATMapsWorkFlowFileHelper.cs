using System.IO;

namespace DalbeZo.Views.SWATMaps.SWATMapsWorkFlow
{
    public class SWATMapsWorkFlowFileHelper
    {
        /// <summary>
        /// True only when the path resolves to an existing file, either directly or under basePath.
        /// </summary>
        public static bool GetFileExists(string basePath, string path)
        {
            return !string.IsNullOrWhiteSpace(GetResolvedPath(basePath, path, fileMustExist: true));
        }

        public static string GetResolvedPath(string basePath, string path, bool fileMustExist = false)
        {
            //*** Get full path from stored path.
            //*** This handles relative path or full path
            //*** using a Base Path as a placeholder for existing full paths.
            //*** 
            //*** Call this method to create a full absolute path
            //*** where any of the following scnarios are allowed:
            //*** 
            //*** - Base path is provided and path is relative
            //***   (~/, ./, ../)
            //*** - Base path is provided but not used (regular path)
            //*** - Base path is empty and path is full physical path (c:\temp\foo.txt)
            //*** - fileMustExist is false and full directory structure is not in place.
            //***   If base path creates invalid path setting is ignored, 
            //***   but if path exists though normally invalid from Base, it is used.
            //*** 
            //*** basePath    - Optional base path which replaces the root directory
            //*** path        - The path to adjust
            //*** fileMustExist - Checks for existence of the file. If not found returns empty path

            string result = string.Empty;

            if (!string.IsNullOrWhiteSpace(path))
            {
                // The path counts as a directory-backed path only when it is fully qualified and
                // its directory part already exists; a relative path is joined with basePath below.
                bool isDir = Path.IsPathFullyQualified(path) && !string.IsNullOrWhiteSpace(Path.GetDirectoryName(path)) && Directory.Exists(Path.GetDirectoryName(path));

                // A file that exists as given wins over the base path.
                if (File.Exists(path))
                    result = path;
                else if (isDir && !fileMustExist)
                    result = path; // even if file doesn't exist must return path (new grid files)
                else
                {
                    // Falls back to joining with basePath. A null basePath gives an empty result,
                    // and an absolute path makes Path.Combine ignore basePath.
                    result = GetMergedPath(basePath, path);
                    if (fileMustExist)
                    {
                        if (string.IsNullOrWhiteSpace(result) || !File.Exists(result))
                            result = string.Empty;
                    }

                }


            }

            return result;
        }

        static string GetMergedPath(string basePath, string path)
        {
            string result = string.Empty;
            if (basePath != null)
            {
                result = Path.Combine(basePath, path);
            }
            return result;
        }
    }
}
