/*
 * Maps one row of the farmmaps SQLite table to an object: a farm map with its farm, an attached
 * file reference, notes, two acreage figures, a creation time and a soft-delete flag. Constructing
 * with an ID calls Load, which fills the fields, or resets them through Clear when no row is read.
 * Save checks whether the row exists and then updates or inserts it, optionally recording a
 * revision first. Delete marks the row deleted rather than removing it. Each database step opens
 * its own connection while holding a lock on the DatabaseLocker type.
 */
using CropRecordsPCL.Models;
using System;
using System.Data.SQLite;


using CropRecordsClientDB_Standard.Database.SQLiteWrapper;
using NLog;
using System.Data;
namespace CropRecordsClientDB;

    public class FarmMap : BaseRow, IFarmMap
    {
		private Logger logger = LogManager.GetCurrentClassLogger();
		public Guid FarmMapID {get;set;} = Guid.Empty;

		public Guid FarmID {get;set;} = Guid.Empty;

		public Guid FileReferenceID {get;set;} = Guid.Empty;

		public string FarmMapNotes {get;set;} = "";

		private DateTime _DateCreated = DateTime.UtcNow;
		public double AcresNominal { get; set; }
		public double AcresGPS { get; set; }

		public override Guid RowID() 
		{
			return FarmMapID;
		}
		
		
					
		
		
		/// <summary>
		/// Each get builds a new Farm_Desktop from FarmID, so the returned object is not kept here.
		/// Setting null leaves FarmID unchanged; otherwise only the farm's ID is copied.
		/// </summary>
		[System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
		public Farm_Desktop Farm
        {
			get
            {
				return new Farm_Desktop(DBInfo, FarmID);
			}
            set
            {
				if(value != null)
                {
					FarmID = value.FarmID;
                }
            }

		}
		[System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
		public IFarm IFarm
		{
			get
			{
				return new Farm_Desktop(DBInfo, FarmID);
			}
			set
			{
				if(value != null)
                {
					FarmID = value.FarmID;
                }
			}

		}

		
					
		
		
		/// <summary>
		/// Each get builds a new FileReference from FileReferenceID. Setting copies only the given
		/// reference's ID.
		/// </summary>
		[System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
		public FileReference FileReference
        {
			get
            {
				return new FileReference(DBInfo, FileReferenceID);
			}
            set
            {
				FileReferenceID = value.FileReferenceID;
            }

		}
		[System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
		public IFileReference IFileReference
		{
			get
			{
				return new FileReference(DBInfo, FileReferenceID);
			}
			set
			{
				FileReferenceID = value.FileReferenceID;
			}

		}

		

	
		public DateTime DateCreated
        {
			get
            {
				return _DateCreated;
            }
			set
            {
				_DateCreated = value;
            }
        }
		
		/// <summary>
		/// Creates an unsaved map with an empty ID; Save assigns a new GUID if FarmMapID is still
		/// empty then.
		/// </summary>
		public FarmMap(DBInfo dbinfo)
        {
			init();
			DBInfo = dbinfo;
		}
		/// <summary>
		/// Loads the row with this ID; if none is read, the object is left cleared, with FarmMapID
		/// empty.
		/// </summary>
		public FarmMap(DBInfo dbinfo, Guid FarmMapID)
        {
			init();
			DBInfo = dbinfo;
			Load(FarmMapID);
        }
		/// <summary>
		/// Table and object names used by the base row, set first in both constructors.
		/// </summary>
		private void init()
        {
			TableName = "farmmaps";
			ObjectName = "farmmap";
        }

		/// <summary>
		/// Returns true only when a row with this ID is read; an empty ID skips the query. When
		/// nothing is read, Clear runs, so even the requested FarmMapID is reset to empty.
		/// </summary>
		public bool Load(Guid FarmMapIDToLoad)
		{
			FarmMapID = FarmMapIDToLoad;
			bool Success = false;

			if (FarmMapIDToLoad != Guid.Empty)
			{
				lock (typeof(DatabaseLocker))
				{
					string loadsql = "SELECT * FROM farmmaps WHERE farmmapid=@farmmapid";

										
                    
					using (SQLiteConnection sqliteconnection = new SQLiteConnection(DBInfo.ConnectionString))
					{
						sqliteconnection.Open();
						
						using (SQLiteCommand sqlitecmd = new SQLiteCommand(loadsql, sqliteconnection))
						{
							sqlitecmd.Parameters.AddWithValue("@farmmapid", FarmMapIDToLoad);
							using (SRSQLiteDataAdapter da = new SRSQLiteDataAdapter(sqlitecmd,TimingLogger))
							{
								DataTable dataTable = new DataTable();
								da.Fill(dataTable);
								if (dataTable != null)
								{
									if (dataTable.Rows.Count > 0)
									{
										DataRow r = dataTable.Rows[0];

								
										FarmID = (Guid)r["farmid"];
										
										FileReferenceID = (Guid)r["filereferenceid"];
										
										FarmMapNotes = r["farmmapnotes"].ToString();
										
										// datecreated holds the ticks that Save writes from
										// _DateCreated, rebuilt here as a UTC DateTime.
										_DateCreated = new DateTime((long)r["datecreated"], DateTimeKind.Utc);
										// The acreage columns are cast straight to double and the
										// flag to long; a stored value of another type makes Load
										// throw.
										AcresNominal = (double)r["acresnominal"];
										AcresGPS = (double)r["acresgps"];
										



										// deleted is an integer flag: 0 means not deleted, any
										// other value means deleted.
										long d = (long)r["deleted"];
										if (d == 0)
										{
											Deleted = false;
										}
										else
										{
											Deleted = true;
										}
										
										ExistsInDatabase = true;
										Success = true;
										
									}
								}
							}
						}
						sqliteconnection.Close();
					}
				}

			}

			if (Success == false)
			{
				Clear();
			}

			return Success;
		}
		/// <summary>
		/// Resets every field to its default, including a fresh UtcNow creation time, and marks the
		/// object as not in the database.
		/// </summary>
		private void Clear()
		{
			FarmMapID = Guid.Empty;
			FarmID = Guid.Empty;
			FileReferenceID = Guid.Empty;
			FarmMapNotes = "";
			_DateCreated = DateTime.UtcNow;
			AcresNominal = 0;
			AcresGPS = 0;
			Deleted = false;

			ExistsInDatabase = false;
		}
		/// <summary>
		/// Writes the row without calling NewRevision, unlike Save().
		/// </summary>
		public bool Save(Revision revision)
		{
			return SaveObject(false);
		}
		/// <summary>
		/// Writes the row and records a new revision through NewRevision.
		/// </summary>
		public bool Save()
        {
			return SaveObject(true);
        }
		/// <summary>
		/// Gives an empty FarmMapID a new GUID, then queries for that ID to choose between
		/// UpdateSaved and InsertNew. Errors inside those two are caught there and come back as
		/// false. An exception here, such as from the existence query, is logged and rethrown.
		/// </summary>
		bool SaveObject(bool AddRevision)
		{
			bool Success = false;

			try
			{

				if (FarmMapID == Guid.Empty)
				{
					FarmMapID = Guid.NewGuid();
				}

				bool ExistsInDB = false;
				lock (typeof(DatabaseLocker))
				{

					string checkexistssql = "Select farmmapid From farmmaps WHERE farmmapid=@farmmapid";
                    
					
					using (SQLiteConnection sqliteconnection = new SQLiteConnection(DBInfo.ConnectionString))
					{
						using (SQLiteCommand sqlitecmd = new SQLiteCommand(checkexistssql, sqliteconnection))
						{
							sqliteconnection.Open();
							sqlitecmd.Parameters.AddWithValue("@farmmapid", FarmMapID);
							using (SRSQLiteDataAdapter da = new SRSQLiteDataAdapter(sqlitecmd,TimingLogger))
							{
								DataTable dataTable = new DataTable();
								da.Fill(dataTable);
								if (dataTable != null)
								{
									if (dataTable.Rows.Count > 0)
									{
										ExistsInDB = true;
									}
								}
							}
						}
						sqliteconnection.Close();
					}

				}
				if (ExistsInDB == true)
				{
					Success = UpdateSaved(AddRevision);
				}
				else
				{
					Success = InsertNew(AddRevision);
				}

			}
			catch (Exception ex)
			{
				logger.Error("Field SaveObject Failed: " + ex.ToString());
				Success = false;
				throw;
			}
			return Success;
		}
		
		/// <summary>
		/// Records a revision first when asked, then overwrites every column of the existing row.
		/// Any exception is logged and reported as false rather than thrown.
		/// </summary>
		private bool UpdateSaved(bool AddRevision)
		{
			bool rVal = false;
			try
			{
				
				if (AddRevision == true)
				{
					NewRevision();
				}

				lock (typeof(DatabaseLocker))
				{
					string updatesql = "UPDATE farmmaps SET farmid=@farmid,datecreated=@datecreated,filereferenceid=@filereferenceid,farmmapnotes=@farmmapnotes,acresnominal=@acresnominal,acresgps=@acresgps,deleted=@deleted  WHERE farmmapid=@farmmapid;";
                    
					
					using (SQLiteConnection sqliteconnection = new SQLiteConnection(DBInfo.ConnectionString))
					{
						sqliteconnection.Open();
						
						using (SQLiteCommand sqlitecmd = new SQLiteCommand(updatesql, sqliteconnection))
						{
							sqlitecmd.Parameters.AddWithValue("@farmid", FarmID);
							sqlitecmd.Parameters.AddWithValue("@filereferenceid", FileReferenceID);
							sqlitecmd.Parameters.AddWithValue("@farmmapnotes", FarmMapNotes);
							// The creation time is stored as ticks, the form Load reads back.
							sqlitecmd.Parameters.AddWithValue("@datecreated", _DateCreated.Ticks);
							sqlitecmd.Parameters.AddWithValue("@acresnominal", AcresNominal);
							sqlitecmd.Parameters.AddWithValue("@acresgps", AcresGPS);

							
							// Deleted becomes 1 or 0, the integer form Load expects.
							long d = 0;

							if (Deleted == false)
							{
								d = 0;
							}
							else
							{
								d = 1;
							}

							sqlitecmd.Parameters.AddWithValue("@deleted", d);

							sqlitecmd.Parameters.AddWithValue("@farmmapid", FarmMapID);

							sqlitecmd.ExecuteNonQuery();
						}
						sqliteconnection.Close();
					}
					ExistsInDatabase = true;
				}

				rVal = true;
			}
			catch (Exception ex)
			{
				logger.Error("FarmMap UpdateSaved Failed: " + ex.ToString());
				rVal = false;
			}
			
			return rVal;

		}
		/// <summary>
		/// Same steps as UpdateSaved but with an INSERT of all columns; SaveObject calls it only
		/// after finding no row with this ID.
		/// </summary>
		private bool InsertNew(bool AddRevision)
		{
			bool rVal = false;
			try
			{
				if (AddRevision == true)
				{
					NewRevision();
				}

				lock (typeof(DatabaseLocker))
				{
					string insertsql = "INSERT INTO farmmaps (farmmapid,deleted,farmid,filereferenceid,farmmapnotes,acresnominal,acresgps,datecreated) VALUES (@farmmapid,@deleted,@farmid,@filereferenceid,@farmmapnotes,@acresnominal,@acresgps,@datecreated);";
                    
					
					using (SQLiteConnection sqliteconnection = new SQLiteConnection(DBInfo.ConnectionString))
					{
						sqliteconnection.Open();
						
						using (SQLiteCommand sqlitecmd = new SQLiteCommand(insertsql, sqliteconnection))
						{
							sqlitecmd.Parameters.AddWithValue("@farmid", FarmID);
							sqlitecmd.Parameters.AddWithValue("@filereferenceid", FileReferenceID);
							sqlitecmd.Parameters.AddWithValue("@farmmapnotes", FarmMapNotes);
							sqlitecmd.Parameters.AddWithValue("@datecreated", _DateCreated.Ticks);
							sqlitecmd.Parameters.AddWithValue("@acresnominal", AcresNominal);
							sqlitecmd.Parameters.AddWithValue("@acresgps", AcresGPS);

                            long d = 0;

							if (Deleted==false)
							{
								d = 0;
							}
							else
							{
								d = 1;
							}

							sqlitecmd.Parameters.AddWithValue("@deleted", d);

							sqlitecmd.Parameters.AddWithValue("@farmmapid", FarmMapID);

							sqlitecmd.ExecuteNonQuery();
						}
						sqliteconnection.Close();
					}
					ExistsInDatabase = true;
				}


				

				rVal = true;
			}
			catch (Exception ex)
			{
				logger.Error("FarmMap InsertNew Failed:" + ex.ToString());
				rVal = false;
			}
			
			return rVal;
		}
		/// <summary>
		/// Soft-deletes the map and records a deleted revision.
		/// </summary>
		public bool Delete()
        {
			return Delete(true);
        }
		/// <summary>
		/// Sets deleted=1 on the stored row instead of removing it. Clear runs after the update, so
		/// the object's fields are reset and only Deleted is set to true afterward. Errors are
		/// logged and returned as false.
		/// </summary>
		public bool Delete(bool AddRevision)
		{
			bool rVal = false;
			try
			{
				if (AddRevision == true)
				{
					NewDeletedRevision();
				}

				lock (typeof(DatabaseLocker))
				{

					string deletesql = "Update farmmaps set deleted=1 WHERE farmmapid=@farmmapid";
                    
					
					using (SQLiteConnection sqliteconnection = new SQLiteConnection(DBInfo.ConnectionString))
					{
						using (SQLiteCommand sqlitecmd = new SQLiteCommand(deletesql, sqliteconnection))
						{
							sqliteconnection.Open();
							sqlitecmd.Parameters.AddWithValue("@farmmapid", FarmMapID);
							sqlitecmd.ExecuteNonQuery();
							Clear();
						}
						sqliteconnection.Close();
					}
				}
				Deleted = true;

				rVal = true;
			}
			catch (Exception ex)
			{
				logger.Error("Field Delete Failed: " + ex.ToString());
				rVal = false;
			}
			
			return rVal;
		}
	}
