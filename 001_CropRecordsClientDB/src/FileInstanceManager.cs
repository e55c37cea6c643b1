/*
 * Static helpers over the fileinstances table: one resolves an instance's path on disk, and the
 * other marks every instance that never became ready as failed.
 */
using System.Data.SQLite;
using CropRecordsPCL.Models;
using System.IO;
using CropRecordsClientDB_Standard.Database;


namespace CropRecordsClientDB
{
	public class FileInstanceManager
	{
		#region FileReferences and FileInstances

		public static string FullFilePath(FileInstance fileinstance)
		{
			return Path.Combine(fileinstance.DBInfo.DBUserFilesDirectory, fileinstance.FileName);
		}

		public static void SetIncompleteToFailed(DBInfo dbinfo)
		{
			lock (typeof(DatabaseLocker))
			{
				// Every row with ready=0 gets failed=1 in a single statement; ready rows are left
				// as they are.
				string query = "UPDATE fileinstances SET failed=1 WHERE ready=0";

				using (SQLiteConnection cn = new SQLiteConnection(dbinfo.ConnectionString))
				using (SQLiteCommand cmd = new SQLiteCommand(query, cn))
				{
					cn.Open();
					cmd.ExecuteNonQuery();
				}
			}
		}
		#endregion
	}
}
