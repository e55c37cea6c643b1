/*
 * Adds SetImage to FieldVRDefault. When the file exists and FileReference_Manager stores it as a
 * FileReference, the defaults point their map at it and are saved with a new revision.
 */
using System.IO;
using System.Data.SQLite;
using CropRecordsClientDB_Standard.Database.SQLiteWrapper;
using CropRecordsPCL;
using CropRecordsPCL.Models;

namespace CropRecordsClientDB
{
	public static class FieldVRDefault_Manager
	{
		public static bool SetImage(this FieldVRDefault fieldvrdefault, string ImageFileName)
		{
			bool retVal = false;

			if (System.IO.File.Exists(ImageFileName))
			{
				FileInfo ImageFileInfo = new FileInfo(ImageFileName);
                FileReference fileReference = FileReference_Manager.CreateFromFile(fieldvrdefault.DBInfo, ImageFileName);
                // A missing file, or a reference that is null or not stored, leaves the defaults
                // unchanged and returns false.
                if (fileReference != null && fileReference.ExistsInDatabase)
                {
                    fieldvrdefault.MapFileReferenceID = fileReference.FileReferenceID;
                    fieldvrdefault.Save();
                    retVal = true;
                }
			}
			return retVal;
		}
	}
}
