/*
 * Points a note file at a file on disk. SetFile registers the file through
 * FileReference_Manager.CreateFromFile; when that yields a stored reference, it records the
 * reference id on the note file and saves it with a new revision.
 */
using System.IO;
using System.Runtime.CompilerServices;
using CropRecordsPCL.Models;

namespace CropRecordsClientDB
{
    public static class NoteFile_Manager
    {
        /// <summary>
        /// Returns false and leaves the note file untouched when the path does not exist or no
        /// stored reference comes back.
        /// </summary>
        public static bool SetFile(this NoteFile notefile, string FileName)
        {
            bool success = false;

            if (File.Exists(FileName))
            {
                FileReference fileref = FileReference_Manager.CreateFromFile(notefile.DBInfo, FileName);
                // A reference that was not written to the database is not linked.
                if (fileref != null && fileref.ExistsInDatabase == true)
                {
                    notefile.FileReferenceID = fileref.FileReferenceID;
                    notefile.Save();
                    success = true;
                }
            }
            return success;
        }
    }
}
