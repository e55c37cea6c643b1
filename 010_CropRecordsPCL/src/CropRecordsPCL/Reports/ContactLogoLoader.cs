/*
 * Returns a path to a contact's logo image copied into a temporary directory. When the contact has
 * no stored logo or the copy is not on disk, it falls back to a placeholder JPG from
 * ReportsHelper. The returned path uses forward slashes.
 */
using CropRecordsPCL.Models;
using CropRecordsPCL.Sync;
using System;

namespace CropRecordsPCL.Reports
{
    [SRDISingleton]
    public class ContactLogoLoader
    {
        ReportsHelper reportsHelper;

        public ContactLogoLoader(ReportsHelper reportsHelper)
        {
            this.reportsHelper = reportsHelper;
        }

        public string Load(IContact contact, string tempDirectoryPath)
        {
            var hiresLogoPath = "";
            var logoFileReference = contact.ILogoFileReference();
            if (logoFileReference != null && logoFileReference.ExistsInDatabase)
            {
                hiresLogoPath = logoFileReference.CopyToTemporaryFile(tempDirectoryPath);
            }

            // Covers two cases: a logo missing from the database, where the path is still empty
            // and File.Exists returns false, and a copy that produced no file.
            if (!System.IO.File.Exists(hiresLogoPath))
            {
                hiresLogoPath = reportsHelper.GetPlaceholderJPG(new FilePathApp(tempDirectoryPath));
            }

            // Backslashes become forward slashes, so C:\tmp\logo.jpg is returned as
            // C:/tmp/logo.jpg.
            hiresLogoPath = hiresLogoPath.Replace(@"\", "/");
            return hiresLogoPath;
        }
    }
}
