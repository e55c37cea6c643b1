/*
 * Wraps System.IO.Path for the app's path types and adds a few string-level helpers. Device and
 * app paths are converted by their text alone, and both slash helpers turn forward slashes into
 * backslashes.
 */
using CropRecordsPCL.Models;
using System;
using System.IO;
namespace CropRecordsClientDB.Files
{
    public class CRPathIO : ICRPathIO
    {
        /// <summary>
        /// Each FilePathApp is turned to text and joined by Path.Combine, so a rooted part discards
        /// every part before it.
        /// </summary>
        public FilePathApp Combine(params FilePathApp[] paths)
        {
            var stringPaths = new string[paths.Length];
            for (int i =0; i <paths.Length;i++)
            {
                stringPaths[i] = paths[i].ToString();
            }

            return new FilePathApp(Path.Combine(stringPaths));
        }

        public string GetFileName(FilePathApp path)
        {
            return Path.GetFileName(path.ToString());
        }

        public FilePathApp GetDirectoryName(FilePathApp path)
        {
           return new FilePathApp(Path.GetDirectoryName(path.ToString()));
        }

        public string GetExtension(string path)
        {
            return Path.GetExtension(path);
        }
        public string GetExtension(FilePathApp path)
        {
            return Path.GetExtension(path.ToString());
        }



        public string GetFileNameWithoutExtension(string path)
        {
            return Path.GetFileNameWithoutExtension(path);
        }

        public FilePathApp GetFullPath(FilePathApp path)
        {
            return new FilePathApp(Path.GetFullPath(path.ToString()));
        }

        public FilePathApp GetRelativePath(FilePathApp FullPath, FilePathApp ParentFolderPath)
        {
            // Removes every occurrence of the parent text, not just a leading one, then trims
            // leading backslashes. The match is case-sensitive and forward slashes are untouched.
            // For example, C:\a\b\c.txt with parent C:\a gives b\c.txt.
            return new FilePathApp(FullPath.ToString().Replace(ParentFolderPath.ToString(), "").TrimStart('\\'));
        }

        public FilePathApp GetFilePathApp(FilePathDevice filePathDevice)
        {
            return new FilePathApp(filePathDevice.ToString());
        }

        public FilePathDevice GetFilePathDevice(FilePathApp filePathApp)
        {
            return new FilePathDevice(filePathApp.ToString());
        }

        public FilePathApp ReplaceExtension(FilePathApp filePathApp, string newExtension)
        {
            var ext = this.GetExtension(filePathApp);
            var fileNameMinusExtension = filePathApp.ToString();
            // Cuts off the extension as GetExtension reports it, dot included. For example,
            // dir\file.txt with "csv" or ".csv" gives dir\file.csv, and with "" gives dir\file.
            fileNameMinusExtension = fileNameMinusExtension.Substring(0, fileNameMinusExtension.Length - ext.Length);
            var strAdd = "";
            if(newExtension != "")
            {
                if (newExtension.StartsWith("."))
                {
                    strAdd = newExtension;
                }
                else
                {
                    strAdd = "." + newExtension;
                }    
            }

            return new FilePathApp(fileNameMinusExtension + strAdd);

        }
        public string ToPlatformInvariantPath(string filePath)
        {
            return filePath.Replace("/","\\");
        }
        public string ToDeviceSpecificPath(string filePath)
        {
            
            return filePath.Replace("/", "\\");
        }

    }
}
