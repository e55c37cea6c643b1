/*
 * Maps one row of the companyfarmresponsibilities SQLite table onto an object and back; the row
 * links a company, a farm and a farm contact under a season and a responsibility string.
 * Constructing with an id calls Load, which fills the fields from the table or, when no row
 * matches, clears them but keeps the requested id. Save queries the table to choose between UPDATE
 * and INSERT, and Delete sets the deleted flag to 1. Each write raises
 * CompanyFarmResponsibility_Changed on DBInfo.CREventSource when one is set.
 * CompanyFarmResponsibility_FastUpdate carries the same columns and writes them with one reusable
 * INSERT OR REPLACE command.
 */
using System;

using CropRecordsPCL.Models;
using System.Data.SQLite;
using System.Data;
using CropRecordsClientDB_Standard.Database.SQLiteWrapper;

namespace CropRecordsClientDB
{
	/// <summary>
	/// Every database call in this class opens its own connection inside a lock on the
	/// DatabaseLocker type, so none of them overlap within the process.
	/// </summary>
	public class CompanyFarmResponsibility : BaseRow, ICompanyFarmResponsibility
	{

		public override Guid RowID()
		{
			return CompanyFarmResponsibilityID;
		}

		/// <summary>
		/// Each read builds a new Company from DBInfo and the current CompanyID, and assigning null
		/// leaves CompanyID unchanged; ICompany, Farm and IFarm follow the same pattern on their
		/// own ids.
		/// </summary>
		public Company Company
		{
			get
			{
				return new Company(DBInfo, CompanyID);
			}
			set
			{
				if (value != null)
				{
					CompanyID = value.CompanyID;
				}
			}
		}

		public ICompany ICompany
		{
			get
			{
				return new Company(DBInfo, CompanyID);
			}
			set
			{
				if (value != null)
				{
					CompanyID = value.CompanyID;
				}
			}
		}

		public Farm_Desktop Farm
		{
			get
			{
				return new Farm_Desktop(DBInfo, FarmID);
			}
			set
			{
				if (value != null)
				{
					FarmID = value.FarmID;
				}
			}
		}

		public IFarm IFarm
		{
			get
			{
				return new Farm_Desktop(DBInfo, FarmID);
			}
			set
			{
				if (value != null)
				{
					FarmID = value.FarmID;
				}
			}
		}

		/// <summary>
		/// The contact getter and setter key on FarmContactID.
		/// </summary>
		public IFarmContact IFarmContact
		{
			get
			{
				return new FarmContact(DBInfo, FarmContactID);
			}
			set
			{
				if (value != null)
				{
					FarmContactID = value.FarmContactID;
				}
			}
		}

		/// <summary>
		/// SaveObject replaces an empty CompanyFarmResponsibilityID with a new Guid, while the
		/// other ids are stored as given.
		/// </summary>
		public Guid CompanyFarmResponsibilityID { get; set; } = Guid.Empty;
		public Guid CompanyID { get; set; } = Guid.Empty;
		public Guid FarmID { get; set; } = Guid.Empty;
		public Guid FarmContactID { get; set; } = Guid.Empty;

		string season = "";
		public string Season
		{
			get
			{
				return season;
			}
			set
			{
				season = value;
			}
		}

		string responsibility = "";
		public string Responsibility
		{
			get
			{
				return responsibility;
			}
			set
			{
				responsibility = value;
			}
		}


		public CompanyFarmResponsibility(DBInfo dbinfo)
		{
			init();
			DBInfo = dbinfo;
			
		}

		/// <summary>
		/// init runs first, and DBInfo is set before Load because Load opens its connection from
		/// DBInfo.ConnectionString.
		/// </summary>
		public CompanyFarmResponsibility(DBInfo dbinfo, Guid CompanyFarmResponsibilityID)
		{
			init();
			DBInfo = dbinfo;
			Load(CompanyFarmResponsibilityID);
		}

		void init()
		{
			TableName = "companyfarmresponsibilities";
			ObjectName = "companyfarmresponsibility";


		}

		/// <summary>
		/// Re-reads the row for the current id; if it is gone, the fields are cleared but the id is
		/// kept.
		/// </summary>
		public bool Reload()
		{
			return Load(CompanyFarmResponsibilityID);
		}

		/// <summary>
		/// Returns true only when a row with this id is found, and an empty id skips the query. On
		/// a miss the object is cleared and then the requested id is restored, so a later Save
		/// inserts a new row under that id.
		/// </summary>
		public bool Load(Guid CompanyFarmResponsibilityIDToLoad)
		{
			bool Result = false;
			if (CompanyFarmResponsibilityIDToLoad != System.Guid.Empty)
			{
				string strSQL1 = "SELECT * FROM companyfarmresponsibilities WHERE companyfarmresponsibilityid=@companyfarmresponsibilityid";

				lock (typeof(DatabaseLocker))
				{
					using (SQLiteConnection cnn = new SQLiteConnection(DBInfo.ConnectionString))
					{
						cnn.Open();
						using (SQLiteCommand cmd = new SQLiteCommand(strSQL1, cnn))
						{
							cmd.Parameters.AddWithValue("@companyfarmresponsibilityid", CompanyFarmResponsibilityIDToLoad);
							using (SRSQLiteDataAdapter da = new SRSQLiteDataAdapter(cmd,TimingLogger))
							{
								using (var dt = new DataTable())
								{
									da.Fill(dt);
									if (dt != null && dt.Rows.Count > 0)
									{
										DataRow r = dt.Rows[0];
										CompanyFarmResponsibilityID = CompanyFarmResponsibilityIDToLoad;
										CompanyID = new Guid(r["companyid"].ToString());
										FarmID = new Guid(r["farmid"].ToString());
										FarmContactID = new Guid(r["farmcontactid"].ToString());
										season = r["season"].ToString();
										responsibility = r["responsibility"].ToString();

										// The flag is read as a 64-bit integer: 0 gives false and
										// any other value gives true.
										this.Deleted = ((long)r["deleted"]) == 0 ? false : true;

										ExistsInDatabase = true;
										Result = true;



									}
								}

							}
						}
						cnn.Close();
					}


				}

			}

			if (Result == false)
			{
				ClearObject();
				CompanyFarmResponsibilityID = CompanyFarmResponsibilityIDToLoad;
			}


			return Result;

		}

		/// <summary>
		/// Resets the id, every column field and Deleted to their defaults.
		/// </summary>
		void ClearObject()
		{
			CompanyFarmResponsibilityID = System.Guid.Empty;
			CompanyID = System.Guid.Empty;
			FarmID = System.Guid.Empty;
			FarmContactID = System.Guid.Empty;
			season = "";
			responsibility = "";
			Deleted = false;

		}

		/// <summary>
		/// Saves without calling NewRevision; the sync factories use this overload after building
		/// their own revision.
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
		/// Gives an empty id a new Guid, so a row built with the one-argument constructor is
		/// inserted on its first save. Update versus insert is then chosen by querying the table
		/// for the id.
		/// </summary>
		void SaveObject(bool AddRevision)
		{
			if (CompanyFarmResponsibilityID == System.Guid.Empty)
			{
				CompanyFarmResponsibilityID = System.Guid.NewGuid();
			}

			bool Exists = false;
			lock (typeof(DatabaseLocker))
			{
				String SQL = "Select companyfarmresponsibilityid From companyfarmresponsibilities WHERE companyfarmresponsibilityid = @companyfarmresponsibilityid";

				using (SQLiteConnection cnn = new SQLiteConnection(DBInfo.ConnectionString))
				{
					using (SQLiteCommand cmd = new SQLiteCommand(SQL, cnn))
					{

						cnn.Open();
						cmd.Parameters.AddWithValue("@companyfarmresponsibilityid", CompanyFarmResponsibilityID);

						using (SRSQLiteDataAdapter da = new SRSQLiteDataAdapter(cmd,TimingLogger))
						{
							using (var dt = new DataTable())
							{
								da.Fill(dt);
								if (dt != null && dt.Rows.Count > 0)
								{
									Exists = true;
								}
							}
						}
					}
					cnn.Close();
				}
			}

			if (Exists)
			{
				UpdateSaved(AddRevision);
			}
			else
			{
				InsertNew(AddRevision);
			}

		}

		void UpdateSaved(bool AddRevision)
		{
			if (AddRevision) NewRevision();

			lock (typeof(DatabaseLocker))
			{


				// Rewrites every column but the id, so saving an object whose Deleted is true
				// stores deleted = 1 without going through Delete.
				string strSQL2 = @"UPDATE companyfarmresponsibilities SET companyid=@companyid,farmid=@farmid,farmcontactid=@farmcontactid,season=@season,responsibility=@responsibility,deleted=@deleted WHERE companyfarmresponsibilityid=@companyfarmresponsibilityid;";

				using (SQLiteConnection cnn2 = new SQLiteConnection(DBInfo.ConnectionString))
				{
					cnn2.Open();

					using (SQLiteCommand cmd2 = new SQLiteCommand(strSQL2, cnn2))
					{
						cmd2.Parameters.AddWithValue("@companyid", CompanyID);
						cmd2.Parameters.AddWithValue("@farmid", FarmID);
						cmd2.Parameters.AddWithValue("@farmcontactid", FarmContactID);
						cmd2.Parameters.AddWithValue("@season", season);
						cmd2.Parameters.AddWithValue("@responsibility", responsibility);
						cmd2.Parameters.AddWithValue("@companyfarmresponsibilityid", CompanyFarmResponsibilityID);
						long longDeleted = Deleted == true ? 1 : 0;
						cmd2.Parameters.AddWithValue("@deleted", longDeleted);

						cmd2.ExecuteNonQuery();

					}

					cnn2.Close();
				}

				ExistsInDatabase = true;

				// Listeners get the saved values with the Update verb; InsertNew raises the same
				// call with Create.
				if (DBInfo.CREventSource != null)
				{
					DBInfo.CREventSource.CompanyFarmResponsibility_Changed(CompanyFarmResponsibilityID, CompanyID, FarmID, FarmContactID, season, responsibility, CREventTypeVerb.Update);
				}
			}

		}

		void InsertNew(bool AddRevision)
		{
			if (AddRevision) NewRevision();

			lock (typeof(DatabaseLocker))
			{
				string strSQL1 = @"INSERT INTO companyfarmresponsibilities (companyfarmresponsibilityid,deleted,companyid,farmid,farmcontactid,season,responsibility) VALUES (@companyfarmresponsibilityid,@deleted,@companyid,@farmid,@farmcontactid,@season,@responsibility);";

				using (SQLiteConnection cnn1 = new SQLiteConnection(DBInfo.ConnectionString))
				{
					cnn1.Open();

					using (SQLiteCommand cmd1 = new SQLiteCommand(strSQL1, cnn1))
					{
						cmd1.Parameters.AddWithValue("@companyfarmresponsibilityid", CompanyFarmResponsibilityID);
						cmd1.Parameters.AddWithValue("@companyid", CompanyID);
						cmd1.Parameters.AddWithValue("@farmid", FarmID);
						cmd1.Parameters.AddWithValue("@farmcontactid", FarmContactID);
						cmd1.Parameters.AddWithValue("@season", season);
						cmd1.Parameters.AddWithValue("@responsibility", responsibility);
						long longDeleted = Deleted == true ? 1 : 0;
						cmd1.Parameters.AddWithValue("@deleted", longDeleted);

						cmd1.ExecuteNonQuery();

					}

					cnn1.Close();
				}

				ExistsInDatabase = true;
				if (DBInfo.CREventSource != null)
				{
					DBInfo.CREventSource.CompanyFarmResponsibility_Changed(CompanyFarmResponsibilityID, CompanyID, FarmID, FarmContactID, season, responsibility, CREventTypeVerb.Create);
				}
			}
		}

		public void Delete()
		{
			Delete(true);
		}

		/// <summary>
		/// Soft delete: the row stays in the table with deleted = 1. NewDeletedRevision runs first,
		/// while the fields still hold the row's values.
		/// </summary>
		public void Delete(bool AddRevision)
		{
			if (AddRevision) NewDeletedRevision();

			// These values are copied out because ClearObject below empties the fields, and the
			// Destroy event must still carry them.
			Guid tCompanyFarmResponsibilityID = this.CompanyFarmResponsibilityID;
			Guid tCompanyID = this.CompanyID;
			Guid tFarmID = this.FarmID;
			Guid tFarmContactID = this.FarmContactID;
			string tseason = this.season;
			string tresponsibility = this.responsibility;

			lock (typeof(DatabaseLocker))
			{
				String SQL = "Update companyfarmresponsibilities set deleted = 1 WHERE companyfarmresponsibilityid=@companyfarmresponsibilityid";

				using (SQLiteConnection cnn = new SQLiteConnection(DBInfo.ConnectionString))
				{
					using (SQLiteCommand cmd = new SQLiteCommand(SQL, cnn))
					{

						cnn.Open();
						cmd.Parameters.AddWithValue("@companyfarmresponsibilityid", CompanyFarmResponsibilityID);
						cmd.ExecuteNonQuery();
						// The object ends with an empty id and Deleted true, so a later Save would
						// insert a new row under a new id.
						ClearObject();
					}
					cnn.Close();
				}
			}

			Deleted = true;
			if (DBInfo.CREventSource != null)
			{
				DBInfo.CREventSource.CompanyFarmResponsibility_Changed(tCompanyFarmResponsibilityID, tCompanyID, tFarmID, tFarmContactID, tseason, tresponsibility, CREventTypeVerb.Destroy);
			}



		}

	}

	/// <summary>
	/// Flat copy of the same columns, filled by the sync factory's fast path and written by
	/// FastInsert2 without loading the row.
	/// </summary>
	public class CompanyFarmResponsibility_FastUpdate : IBaseRow_FastUpdate
	{

		public Guid UniqueRowID
		{
			get
			{
				return this.CompanyFarmResponsibilityID;
			}
		}

		string _TableName = "companyfarmresponsibilities";

		public string TableName
		{
			get
			{
				return this._TableName;
			}
			set
			{
				this._TableName = value;
			}
		}


		public Guid CompanyFarmResponsibilityID = Guid.Empty;
		public Guid CompanyID = Guid.Empty;
		public Guid FarmID = Guid.Empty;
		public Guid FarmContactID = Guid.Empty;
		public string Season = "";
		public string Responsibility = "";
		public bool Deleted;
		public long SortOrder = DateTime.UtcNow.Ticks;

		/// <summary>
		/// The wrapper must be a CommandWrapperSQLite, or the cast throws. With ReuseCommand false,
		/// Cmd1 is replaced by a new command holding the statement and seven parameters. With true,
		/// the existing Cmd1 is used unchanged, so an earlier call must have built it, since values
		/// are set by position.
		/// </summary>
		public void FastInsert2(ICommandWrapper commandWrapper, bool ReuseCommand)
		{
			var SqCommandWrapper = (CommandWrapperSQLite)commandWrapper;
			SQLiteCommand Cmd = SqCommandWrapper.Cmd1;

			if (ReuseCommand == false)
			{
				if (SqCommandWrapper.Cmd1 == null)
				{
					SqCommandWrapper.Cmd1 = SqCommandWrapper.Connection.CreateCommand();
				}
				else
				{
					SqCommandWrapper.Cmd1.Dispose();
					SqCommandWrapper.Cmd1 = SqCommandWrapper.Connection.CreateCommand();
				}

				Cmd = SqCommandWrapper.Cmd1;

				Cmd.Parameters.Clear();
				// INSERT OR REPLACE lets SQLite replace a row that conflicts on a unique key
				// instead of failing.
				String SQL = "INSERT OR REPLACE INTO companyfarmresponsibilities (companyfarmresponsibilityid,deleted,companyid,farmid,farmcontactid,season,responsibility) VALUES (@companyfarmresponsibilityid,@deleted,@companyid,@farmid,@farmcontactid,@season,@responsibility);";
				Cmd.CommandText = SQL;
				
				var tempParam1 = Cmd.CreateParameter();
				var tempParam2 = Cmd.CreateParameter();
				var tempParam3 = Cmd.CreateParameter();
				var tempParam4 = Cmd.CreateParameter();
				var tempParam5 = Cmd.CreateParameter();
				var tempParam6 = Cmd.CreateParameter();
				var tempParam7 = Cmd.CreateParameter();

				tempParam1.ParameterName = "@companyfarmresponsibilityid";
				tempParam2.ParameterName = "@deleted";
				tempParam3.ParameterName = "@companyid";
				tempParam4.ParameterName = "@farmid";
				tempParam5.ParameterName = "@farmcontactid";
				tempParam6.ParameterName = "@season";
				tempParam7.ParameterName = "@responsibility";

				Cmd.Parameters.Add(tempParam1);
				Cmd.Parameters.Add(tempParam2);
				Cmd.Parameters.Add(tempParam3);
				Cmd.Parameters.Add(tempParam4);
				Cmd.Parameters.Add(tempParam5);
				Cmd.Parameters.Add(tempParam6);
				Cmd.Parameters.Add(tempParam7);				
			}
            
			// Positions 0 to 6 follow the order the parameters were added: id, deleted, company,
			// farm, contact, season, responsibility.
			Cmd.Parameters[0].Value = CompanyFarmResponsibilityID;
			long longDeleted = Deleted == true ? 1 : 0;
			Cmd.Parameters[1].Value = longDeleted;
			Cmd.Parameters[2].Value = CompanyID;
			Cmd.Parameters[3].Value = FarmID;
			Cmd.Parameters[4].Value = FarmContactID;
			Cmd.Parameters[5].Value = Season;
			Cmd.Parameters[6].Value = Responsibility;

			Cmd.ExecuteNonQuery();
		}



		/// <summary>
		/// Orders by table name with a logical string comparer; rows of one table compare equal, so
		/// a sort groups them by table only.
		/// </summary>
		public int CompareTo(IBaseRow_FastUpdate baserow2)
		{
			return CropRecordsPCL.Helper.StringLogicalComparer.Compare(this.TableName, baserow2.TableName);
		}

	}


}
