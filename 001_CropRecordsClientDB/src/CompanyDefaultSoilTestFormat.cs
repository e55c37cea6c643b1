/*
 * Stores each company's default soil test report format as one row in the SQLite table
 * companydefaultsoiltestformats. CompanyDefaultSoilTestFormat loads the row by company id and can
 * also fill itself from an already fetched DataRow. On save it queries for the key, then updates
 * or inserts, and it deletes by setting a flag. Unlike the map builder, it raises no change events
 * and creates a new company id when none is set. CompanyDefaultSoilTestFormat_FastUpdate writes
 * the same three columns in bulk through a shared command wrapper.
 */
using CropRecordsPCL;
using CropRecordsPCL.Helper;
using CropRecordsPCL.Models;
using System;
using System.Data.SQLite;

namespace CropRecordsClientDB
{
	public class CompanyDefaultSoilTestFormat : BaseRow, ICompanyDefaultSoilTestFormatProperties
	{
		/// <summary>
		/// The company id is the row key, so each company has at most one default format row here.
		/// </summary>
		public override Guid RowID() => CompanyID;

		public Guid CompanyID { get; set; } = Guid.Empty;
		public Guid SoilTestReportFormatID { get; set; } = Guid.Empty;

		#region constructors

		public CompanyDefaultSoilTestFormat(DBInfo dbinfo)
		{
			init();
			DBInfo = dbinfo;
		}

		/// <summary>
		/// Loads at once; if no row exists, the instance keeps companyId with an empty format id.
		/// </summary>
		public CompanyDefaultSoilTestFormat(DBInfo dbinfo, Guid companyId)
		{
			init();
			DBInfo = dbinfo;
			Load(companyId);
		}

		private void init()
		{
			TableName = "companydefaultsoiltestformats";
			ObjectName = "companydefaultsoiltestformat";
		}

		#endregion constructors

		#region database operations

		/// <summary>
		/// Reads the row again for the current CompanyID, discarding unsaved changes to the other
		/// fields.
		/// </summary>
		public bool Reload()
		{
			return Load(CompanyID);
		}

		/// <summary>
		/// CompanyID is set before the query, so it holds the requested id whether or not a row is
		/// found.
		/// </summary>
		public bool Load(Guid companyIdToLoad)
		{
			CompanyID = companyIdToLoad;

			var success = false;

			if (companyIdToLoad != Guid.Empty)
			{
				lock (typeof(DatabaseLocker))
				{
					string Q = "SELECT * FROM companydefaultsoiltestformats WHERE companyid=@companyid";
					using (SQLiteConnection cn = new SQLiteConnection(DBInfo.ConnectionString))
					{
						cn.Open();

						using (SQLiteCommand cmd = new SQLiteCommand(Q, cn))
						{
							cmd.Parameters.AddWithValue("@companyid", companyIdToLoad);
							using (var adapter = new CropRecordsClientDB_Standard.Database.SQLiteWrapper.SRSQLiteDataAdapter(cmd, TimingLogger))
							{
								var objDataTable = new System.Data.DataTable();
								adapter.Fill(objDataTable);
								if (objDataTable != null && objDataTable.Rows.Count > 0)
								{
									var dr1 = objDataTable.Rows[0];
									// Only the first row is used if the query returns several.
									success = LoadFromDataRow(dr1);
								}
							}
						}

						cn.Close();
					}
				}
			}

			// Clear also sets ExistsInDatabase to false, and the requested id is then restored so
			// that a later Save can insert under it.
			if (!success)
			{
				Clear();
				CompanyID = companyIdToLoad;
			}
			return success;
		}

		/// <summary>
		/// Casts the id columns straight to Guid, so the row must hold Guid values, not text. The
		/// method returns true whenever no cast throws.
		/// </summary>
		public bool LoadFromDataRow(System.Data.DataRow dr1)
		{
			CompanyID = (Guid)dr1["companyid"];
			SoilTestReportFormatID = (Guid)dr1["soiltestreportformatid"];
			// 0 in the deleted column gives false, and any other value gives true.
			var dtemp = (long)dr1["deleted"];
			Deleted = dtemp == 0 ? false : true;
			ExistsInDatabase = true;
			return true;
		}

		private void Clear()
		{
			CompanyID = Guid.Empty;
			SoilTestReportFormatID = Guid.Empty;
			Deleted = false;
			ExistsInDatabase = false;
		}

		#region Save

		/// <summary>
		/// Saves without calling NewRevision. The sync factory passes a revision it has already
		/// built.
		/// </summary>
		public void Save(Revision revision)
		{
			SaveObject(false);
		}

		public void Save()
		{
			SaveObject(true);
		}

		/// <summary>
		/// Unlike the map builder, an empty CompanyID is replaced by a new random Guid, so the
		/// insert goes ahead under that new id.
		/// </summary>
		private void SaveObject(bool AddRevision)
		{
			if (CompanyID == Guid.Empty)
			{
				CompanyID = Guid.NewGuid();
			}

			bool update = false;

			lock (typeof(DatabaseLocker))  //grab a lock on the database object to insure that only one thread can run this function at a time
			{
				string Q = "Select companyid From companydefaultsoiltestformats WHERE companyid=@companyid";

				using (SQLiteConnection cn = new SQLiteConnection(DBInfo.ConnectionString))
				{
					using (var cmd = new SQLiteCommand(Q, cn))
					{
						cn.Open();
						cmd.Parameters.AddWithValue("@companyid", CompanyID);
						using (var adapter = new CropRecordsClientDB_Standard.Database.SQLiteWrapper.SRSQLiteDataAdapter(cmd, TimingLogger))
						{
							var objDataTable = new System.Data.DataTable();
							adapter.Fill(objDataTable);
							if (objDataTable != null && objDataTable.Rows.Count > 0)
							{
								update = true;
							}
						}
					}
					cn.Close();
				}
			}

			// The key lookup above decides the path: a found row is updated, and otherwise a new
			// one is inserted.
			if (update)
			{
				UpdateSaved(AddRevision);
			}
			else
			{
				InsertNew(AddRevision);
			}
		}

		private void UpdateSaved(bool AddRevision)
		{
			if (AddRevision)
			{
				NewRevision();
			}
			lock (typeof(DatabaseLocker))
			{
				// companyid appears in both SET and WHERE with the same value, so the key does not
				// change.
				string Q = "UPDATE companydefaultsoiltestformats SET companyid=@companyid,soiltestreportformatid=@soiltestreportformatid,deleted=@deleted " +
					" WHERE companyid=@companyid;";
				using (SQLiteConnection cn = new SQLiteConnection(DBInfo.ConnectionString))
				{
					cn.Open();
					using (var cmd = new SQLiteCommand(Q, cn))
					{
						cmd.Parameters.AddWithValue("@companyid", CompanyID);
						cmd.Parameters.AddWithValue("@soiltestreportformatid", SoilTestReportFormatID);
						// Booleans are stored as 0 and 1, matching how LoadFromDataRow reads them
						// back.
						long dtemp = Deleted == false ? 0 : 1;
						cmd.Parameters.AddWithValue("@deleted", dtemp);
						cmd.ExecuteNonQuery();
					}
					cn.Close();
				}
				ExistsInDatabase = true;
			}
		}

		/// <summary>
		/// Inserts the current fields as a new row and marks the object as stored.
		/// </summary>
		private void InsertNew(bool AddRevision)
		{
			if (AddRevision)
			{
				NewRevision();
			}
			lock (typeof(DatabaseLocker))
			{
				string Q = "INSERT INTO companydefaultsoiltestformats (companyid,soiltestreportformatid,deleted) VALUES (@companyid,@soiltestreportformatid,@deleted);";
				using (SQLiteConnection cn = new SQLiteConnection(DBInfo.ConnectionString))
				{
					cn.Open();
					using (var cmd = new SQLiteCommand(Q, cn))
					{
						cmd.Parameters.AddWithValue("@companyid", CompanyID);
						cmd.Parameters.AddWithValue("@soiltestreportformatid", SoilTestReportFormatID);
						long dtemp = Deleted == false ? 0 : 1;
						cmd.Parameters.AddWithValue("@deleted", dtemp);
						cmd.ExecuteNonQuery();
					}
					cn.Close();
				}
				ExistsInDatabase = true;
			}
		}

		#endregion Save

		public void Delete()
		{
			Delete(true);
		}

		/// <summary>
		/// A soft delete: the row stays in the table with deleted set to 1, and a deleted revision
		/// is recorded first unless AddRevision is false.
		/// </summary>
		public void Delete(bool AddRevision)
		{
			if (AddRevision)
			{
				NewDeletedRevision();
			}

			string Q = "UPDATE companydefaultsoiltestformats SET deleted=1 WHERE companyid=@companyid";
			using (SQLiteConnection cn = new SQLiteConnection(DBInfo.ConnectionString))
			{
				cn.Open();
				using (var cmd = new SQLiteCommand(Q, cn))
				{
					cmd.Parameters.AddWithValue("@companyid", CompanyID);
					cmd.ExecuteNonQuery();     // actually marked as deleted...I know it may not "feel" like it.
				}
				cn.Close();
			}

			// Clear empties CompanyID and SoilTestReportFormatID and resets Deleted, which is then
			// set back to true to reflect the deletion.
			Clear();
			Deleted = true;
		}

		#endregion database operations
	}

	/// <summary>
	/// A bare copy of a format row for bulk writes, with no loading or locking; FastInsert2 writes
	/// it through a caller-supplied command.
	/// </summary>
	public class CompanyDefaultSoilTestFormat_FastUpdate : IBaseRow_FastUpdate, IComparable<IBaseRow_FastUpdate>
	{
		public Guid CompanyID = Guid.Empty;
		public Guid SoilTestReportFormatID = Guid.Empty;
		private string _TableName = "companydefaultsoiltestformats";

		public bool Deleted;

		public CompanyDefaultSoilTestFormat_FastUpdate()
		{
		}

		#region IBaseRow_FastUpdate Members

		public Guid UniqueRowID => CompanyID;

		public string TableName
		{
			get
			{
				return _TableName;
			}
			set
			{
				_TableName = value;
			}
		}

		/// <summary>
		/// Expects a CommandWrapperSQLite with an open Connection. With ReuseCommand true, Cmd1
		/// must already be this table's statement with three parameters in the order companyid,
		/// soiltestreportformatid, deleted, since the values are set by index only.
		/// </summary>
		public void FastInsert2(ICommandWrapper commandWrapper, bool ReuseCommand)
		{
			var cmdwrapped = commandWrapper as CommandWrapperSQLite;
			SQLiteCommand cmd = cmdwrapped.Cmd1;
			long tmp;

			if (!ReuseCommand)
			{
				if (cmdwrapped.Cmd1 == null)
				{
					cmdwrapped.Cmd1 = cmdwrapped.Connection.CreateCommand();
				}
				else
				{
					// The previous command is disposed before the wrapper gets a new one.
					cmdwrapped.Cmd1.Dispose();

					cmdwrapped.Cmd1 = cmdwrapped.Connection.CreateCommand();
				}
				cmd = cmdwrapped.Cmd1;
				cmd.Parameters.Clear();
				// On a conflict with an existing row on a unique key, SQLite replaces that row, so
				// this one statement covers both insert and update.
				string Qcd = "INSERT OR REPLACE INTO companydefaultsoiltestformats (companyid,soiltestreportformatid,deleted) VALUES (@companyid,@soiltestreportformatid,@deleted);";
				cmd.CommandText = Qcd;

				var cmd_companyid = cmd.CreateParameter();
				var cmd_soiltestreportformatid = cmd.CreateParameter();
				var cmd_deleted = cmd.CreateParameter();

				cmd_companyid.ParameterName = "@companyid";
				cmd_soiltestreportformatid.ParameterName = "@soiltestreportformatid";
				cmd_deleted.ParameterName = "@deleted";

				cmd.Parameters.Add(cmd_companyid);
				cmd.Parameters.Add(cmd_soiltestreportformatid);
				cmd.Parameters.Add(cmd_deleted);
			}

			cmd.Parameters[0].Value = CompanyID;
			cmd.Parameters[1].Value = SoilTestReportFormatID;
			tmp = Deleted == false ? 0 : 1;
			cmd.Parameters[2].Value = tmp;

			cmd.ExecuteNonQuery();
		}

		#endregion IBaseRow_FastUpdate Members

		/// <summary>
		/// Compares by table name alone, so rows of one table compare equal and sort together.
		/// </summary>
		public int CompareTo(CropRecordsPCL.Models.IBaseRow_FastUpdate baserow2)
		{
			return StringLogicalComparer.Compare(TableName, baserow2.TableName);
		}
	}
}
