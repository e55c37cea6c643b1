/*
 * Keeps one row per company in the SQLite table companydefaultmapbuilders, linking that company to
 * a contact. CompanyDefaultMapBuilder loads the row by company id. On save it first queries for
 * the key to choose between UPDATE and INSERT. On delete it sets a deleted flag instead of
 * removing the row. Each database step opens its own connection under a lock on
 * typeof(DatabaseLocker), and saves and deletes notify DBInfo.CREventSource when one is set.
 * CompanyDefaultMapBuilder_FastUpdate writes the same three columns in bulk through a shared
 * command wrapper, and CompanyDefaultMapBuilder_EventArgs carries the two ids.
 */
using System;
using System.Data.SQLite;
using CropRecordsPCL;
using CropRecordsPCL.Helper;
using CropRecordsPCL.Models;

namespace CropRecordsClientDB
{
	public class CompanyDefaultMapBuilder : BaseRow, ICompanyDefaultMapBuilder
	{
		/// <summary>
		/// The company id is the row key, so there is at most one mapping row per company as far as
		/// this class is concerned.
		/// </summary>
		public override Guid RowID() => CompanyID;

		#region ICompanyDefaultMapBuilder Members

		public Company Company
		{
			get
			{
				// A new Company is built from DBInfo and the current CompanyID on every read, so
				// changing CompanyID changes what the next read returns.
				return new Company(DBInfo, CompanyID);
			}
			set
			{
				// A null assignment is ignored and leaves CompanyID as it was.
				if (value != null)
				{
					CompanyID = value.CompanyID;
				}
			}
		}

		public IContact IContact
		{
			get
			{
				// Like Company, this builds a new Contact from ContactID on every read, and its
				// setter ignores null.
				return new Contact(DBInfo, ContactID);
			}
			set
			{
				if (value != null)
				{
					ContactID = value.ContactID;
				}
			}
		}

		public Guid CompanyID { get; set; } = Guid.Empty;
		public Guid ContactID { get; set; } = Guid.Empty;

		#endregion ICompanyDefaultMapBuilder Members

		#region constructors

		/// <summary>
		/// Creates an unsaved, empty instance; CompanyID must be set before Save, or SaveObject
		/// throws.
		/// </summary>
		public CompanyDefaultMapBuilder(DBInfo dbinfo)
		{
			init();
			DBInfo = dbinfo;
		}

		/// <summary>
		/// Loads at once, so the instance holds the stored contact if a row exists, or empty ids
		/// apart from CompanyID if not.
		/// </summary>
		public CompanyDefaultMapBuilder(DBInfo dbinfo, Guid CompanyID)
		{
			init();
			DBInfo = dbinfo;
			Load(CompanyID);
		}

		private void init()
		{
			TableName = "companydefaultmapbuilders";
			ObjectName = "companydefaultmapbuilder";
		}

		#endregion constructors

		#region database operations

		/// <summary>
		/// Reads the first matching row into the properties and returns true; returns false for
		/// Guid.Empty or when no row is found.
		/// </summary>
		public bool Load(Guid CompanyIDToLoad)
		{
			var success = false;

			if (CompanyIDToLoad != Guid.Empty)
			{
				string Q = "SELECT * FROM companydefaultmapbuilders WHERE companyid=@companyid";

				lock (typeof(DatabaseLocker))
				{
					using (SQLiteConnection cn = new SQLiteConnection(DBInfo.ConnectionString))
					{
						cn.Open();

						using (SQLiteCommand cmd = new SQLiteCommand(Q, cn))
						{
							cmd.Parameters.AddWithValue("@companyid", CompanyIDToLoad);
							using (var adapter = new CropRecordsClientDB_Standard.Database.SQLiteWrapper.SRSQLiteDataAdapter(cmd, TimingLogger))
							{
								var objDataTable = new System.Data.DataTable();
								adapter.Fill(objDataTable);
								if (objDataTable != null && objDataTable.Rows.Count > 0)
								{
									var dr1 = objDataTable.Rows[0];
									CompanyID = CompanyIDToLoad;

									// ContactID is parsed from the column's string form, so the
									// column must hold text that Guid can parse.
									ContactID = new Guid(dr1["contactid"].ToString());

									// The deleted column is read as a long; 0 gives false, and any
									// other value, such as 1, gives true.
									var dtemp = (long)dr1["deleted"];
									Deleted = dtemp == 0 ? false : true;
									ExistsInDatabase = true;
									success = true;
								}
							}
						}

						cn.Close();
					}
				}
			}

			// On failure the fields are cleared, but the requested id is put back, so a later Save
			// inserts a row under that id.
			if (!success)
			{
				ClearObject();
				CompanyID = CompanyIDToLoad;
			}

			return success;
		}

		private void ClearObject()
		{
			CompanyID = Guid.Empty;
			ContactID = Guid.Empty;

			Deleted = false;
		}

		#region Save

		/// <summary>
		/// Saves without calling NewRevision. The sync factory uses this after it has built its own
		/// revision for the change.
		/// </summary>
		public void Save(Revision revision)
		{
			SaveObject(false);
		}

		/// <summary>
		/// Saves and records a new revision through NewRevision before the write.
		/// </summary>
		public void Save()
		{
			SaveObject(true);
		}

		/// <summary>
		/// An existing row with this company id leads to UpdateSaved, and no row leads to
		/// InsertNew.
		/// </summary>
		private void SaveObject(bool AddRevision)
		{
			// No id is generated here, so a mapping cannot be saved without a company.
			if (CompanyID == Guid.Empty)
			{
				throw new ArgumentException("CompanyDefaultMapBuilder has no Company ID");
			}

			bool update = false;

			lock (typeof(DatabaseLocker))  //grab a lock on the database object to insure that only one thread can run this function at a time
			{
				string Q = "Select companyid From companydefaultmapbuilders WHERE companyid = @companyid";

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

			if (update)
			{
				UpdateSaved(AddRevision);
			}
			else
			{
				InsertNew(AddRevision);
			}
		}

		/// <summary>
		/// Overwrites contactid and deleted for the existing company row, then raises an Update
		/// event.
		/// </summary>
		private void UpdateSaved(bool AddRevision)
		{
			if (AddRevision)
			{
				NewRevision();
			}
			lock (typeof(DatabaseLocker))
			{
				string Q = "UPDATE companydefaultmapbuilders SET contactid=@contactid,deleted=@deleted WHERE companyid=@companyid;";
				using (SQLiteConnection cn = new SQLiteConnection(DBInfo.ConnectionString))
				{
					cn.Open();
					using (var cmd = new SQLiteCommand(Q, cn))
					{
						cmd.Parameters.AddWithValue("@contactid", ContactID);
						cmd.Parameters.AddWithValue("@companyid", CompanyID);
						// Booleans are stored as integers 0 and 1, matching how Load reads them
						// back.
						long dtemp = Deleted == false ? 0 : 1;
						cmd.Parameters.AddWithValue("@deleted", dtemp);
						cmd.ExecuteNonQuery();
					}
					cn.Close();
				}
				ExistsInDatabase = true;

				// Events are optional; when DBInfo has no event source, the save still completes
				// without notification.
				if (DBInfo.CREventSource != null)
				{
					DBInfo.CREventSource.CompanyDefaultMapBuilder_Changed(CompanyID, ContactID, CREventTypeVerb.Update);
				}
			}
		}

		/// <summary>
		/// Adds a new row from the current fields, then raises a Create event.
		/// </summary>
		private void InsertNew(bool AddRevision)
		{
			if (AddRevision)
			{
				NewRevision();
			}
			lock (typeof(DatabaseLocker))
			{
				string Q = "INSERT INTO companydefaultmapbuilders (companyid,contactid,deleted) VALUES (@companyid,@contactid,@deleted);";
				using (SQLiteConnection cn = new SQLiteConnection(DBInfo.ConnectionString))
				{
					cn.Open();
					using (var cmd = new SQLiteCommand(Q, cn))
					{
						cmd.Parameters.AddWithValue("@companyid", CompanyID);
						cmd.Parameters.AddWithValue("@contactid", ContactID);
						long dtemp = Deleted == false ? 0 : 1;
						cmd.Parameters.AddWithValue("@deleted", dtemp);
						cmd.ExecuteNonQuery();
					}
					cn.Close();
				}
				ExistsInDatabase = true;

				if (DBInfo.CREventSource != null)
				{
					DBInfo.CREventSource.CompanyDefaultMapBuilder_Changed(CompanyID, ContactID, CREventTypeVerb.Create);
				}
			}
		}

		#endregion Save

		/// <summary>
		/// Deletes and records a deleted revision.
		/// </summary>
		public void Delete()
		{
			Delete(true);
		}

		/// <summary>
		/// Marks the row deleted and clears the object, then raises a Destroy event with the ids it
		/// had before clearing.
		/// </summary>
		public void Delete(bool AddRevision)
		{
			if (AddRevision)
			{
				NewDeletedRevision();
			}

			// The ids are copied first because ClearObject below empties CompanyID and ContactID,
			// and the event still needs them.
			Guid RecordID = CompanyID;
			Guid ChildRecordID = ContactID;
			lock (typeof(DatabaseLocker))
			{
				// This is a soft delete: the row stays in the table with deleted set to 1.
				string Q = "Update companydefaultmapbuilders set deleted = 1 WHERE companyid=@companyid";
				using (SQLiteConnection cn = new SQLiteConnection(DBInfo.ConnectionString))
				{
					using (var cmd = new SQLiteCommand(Q, cn))
					{
						cn.Open();
						cmd.Parameters.AddWithValue("@companyid", CompanyID);
						cmd.ExecuteNonQuery();     // actually marked as deleted...I know it may not "feel" like it.
						ClearObject();
					}
					cn.Close();
				}
			}

			// ClearObject reset Deleted to false, so it is set again here to reflect the deletion.
			Deleted = true;

			if (DBInfo.CREventSource != null)
			{
				DBInfo.CREventSource.CompanyDefaultMapBuilder_Changed(RecordID, ChildRecordID, CREventTypeVerb.Destroy);
			}
		}

		#endregion database operations
	}

	/// <summary>
	/// A bare copy of a mapping row for bulk writes, with no loading, locking or events;
	/// FastInsert2 writes it through a caller-supplied command.
	/// </summary>
	public class CompanyDefaultMapBuilder_FastUpdate : IBaseRow_FastUpdate, IComparable<IBaseRow_FastUpdate>
	{
		public Guid CompanyID = Guid.Empty;
		public Guid ContactID = Guid.Empty;
		private string _TableName = "companydefaultmapbuilders";

		public bool Deleted;

		public CompanyDefaultMapBuilder_FastUpdate()
		{
		}

		#region IBaseRow_FastUpdate Members

		/// <summary>
		/// Like RowID on the full class, the company id identifies the row.
		/// </summary>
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
		/// Expects a CommandWrapperSQLite whose Connection is open. With ReuseCommand false it
		/// builds a fresh Cmd1 for this table. With it true, Cmd1 must already hold the three
		/// parameters in the order companyid, contactid, deleted, because they are then set only by
		/// index.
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
					// The old command is disposed before it is replaced, so the wrapper never
					// holds two commands.
					cmdwrapped.Cmd1.Dispose();

					cmdwrapped.Cmd1 = cmdwrapped.Connection.CreateCommand();
				}
				cmd = cmdwrapped.Cmd1;
				cmd.Parameters.Clear();
				// If the insert conflicts with an existing row on a unique key, SQLite replaces
				// that row, so this one statement serves both new and existing mappings.
				string Qcd = "INSERT OR REPLACE INTO companydefaultmapbuilders (companyid,contactid,deleted) VALUES (@companyid,@contactid,@deleted);";
				cmd.CommandText = Qcd;

				var cmd_companyid = cmd.CreateParameter();
				var cmd_contactid = cmd.CreateParameter();
				var cmd_deleted = cmd.CreateParameter();

				cmd_companyid.ParameterName = "@companyid";
				cmd_contactid.ParameterName = "@contactid";
				cmd_deleted.ParameterName = "@deleted";

				cmd.Parameters.Add(cmd_companyid);
				cmd.Parameters.Add(cmd_contactid);
				cmd.Parameters.Add(cmd_deleted);
			}

			// These indexes follow the order in which the parameters were added above.
			cmd.Parameters[0].Value = CompanyID;
			cmd.Parameters[1].Value = ContactID;
			tmp = Deleted == false ? 0 : 1;
			cmd.Parameters[2].Value = tmp;

			cmd.ExecuteNonQuery();
		}

		#endregion IBaseRow_FastUpdate Members

		/// <summary>
		/// Compares by table name alone, so all rows of one table compare equal and sort next to
		/// each other.
		/// </summary>
		public int CompareTo(CropRecordsPCL.Models.IBaseRow_FastUpdate baserow2)
		{
			return StringLogicalComparer.Compare(TableName, baserow2.TableName);
		}
	}

	public class CompanyDefaultMapBuilder_EventArgs : CR_EventArgs
	{
		public Guid CompanyID = Guid.Empty;
		public Guid ContactID = Guid.Empty;
	}
}
