/*
 * Resolves placeholder tokens in a sync topic's folder location into real directory names. Also
 * defines a small stub that pairs a topic ID with its folder path.
 */
using System;

namespace CropRecordsPCL.Models.FileSync
{
	public class FileSyncTopicPathStub
	{
        public Guid FileSyncTopicID { get; set; }
        public FilePathApp FolderPath { get; set; }

        public FileSyncTopicPathStub()
        {
            FileSyncTopicID = Guid.Empty;
            FolderPath = new FilePathApp("");
        }
    }

    public static class IFileSyncTopic_Manager
    {
        /// <summary>
        /// Always asks ParsedPath2 to replace the company files token as well as the name tokens.
        /// </summary>
        public static string ParsedFolderLocation2(this IFileSyncTopicBase fileSyncTopic, ICompany usersCompany, string company_FileSyncDirectoryName, string farm_FileSyncDirectoryName, string field_FileSyncDirectoryName)
        {
            return ParsedPath2(fileSyncTopic.FolderLocation, true, usersCompany, company_FileSyncDirectoryName, farm_FileSyncDirectoryName, field_FileSyncDirectoryName);
        }

        /// <summary>
        /// Each token is replaced only when its value is non-empty, so a missing name leaves the
        /// token in place. Example: "{CompanyFilesDirectory}/{FarmName}" with root "Root1" and farm
        /// " North " gives "{RootDirectory}/Root1/North", leaving {RootDirectory} unresolved.
        /// </summary>
        private static string ParsedPath2(string path, bool replaceCompanyFilesDirectory, ICompany usersCompany, string company_FileSyncDirectoryName, string farm_FileSyncDirectoryName, string field_FileSyncDirectoryName)
        {
            string retval = path;

            if (company_FileSyncDirectoryName != "")
            {
                retval = retval.Replace("{CompanyName}", company_FileSyncDirectoryName);
            }
            if (replaceCompanyFilesDirectory && usersCompany != null && usersCompany.FileSyncRootDirectoryName != "")
            {
                retval = retval.Replace("{CompanyFilesDirectory}", "{RootDirectory}/" + usersCompany.FileSyncRootDirectoryName);
            }

            // Farm and field names are trimmed before use and so must not be null; the company
            // name is used untrimmed.
            var tempfarm = farm_FileSyncDirectoryName.Trim();
            if (tempfarm != "")
            {
                retval = retval.Replace("{FarmName}", tempfarm);
            }

            var tempfield = field_FileSyncDirectoryName.Trim();


            if(tempfield !="")
            {
                retval = retval.Replace("{FieldName}", tempfield);
            }

            return retval;
        }

    }
}
