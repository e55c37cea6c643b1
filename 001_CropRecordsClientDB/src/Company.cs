/*
 * Maps one row of the companies table to an object and reads and writes it through parameterized
 * SQLite commands. Load fills every field from the row; when no row matches, it clears the object
 * but keeps the requested ID. Save first queries whether that ID exists and then sends the write
 * to UpdateSaved or InsertNew, either of which can record a revision first. Each database step
 * opens its own connection inside a lock on the DatabaseLocker type. Each write raises a
 * Company_Changed event when DBInfo has an event source, and Delete marks the row deleted instead
 * of removing it.
 */
using System.IO;
using System.Collections.Generic;
using System;
using System.Linq;
using Newtonsoft.Json;
using CropRecordsPCL.Sync;
using System.Data.SQLite;
using CropRecordsClientDB_Standard.Database.SQLiteWrapper;
using CropRecordsPCL.Models;

namespace CropRecordsClientDB
{    
    /// <summary>
    /// The row identity is CompanyID, and companies are ordered against each other by name only.
    /// </summary>
    public class Company : BaseRow, ICompany, ICompanyProperties, IComparable<ICompany>, IComparable<Company>
    {
		/// <summary>
		/// Returns CompanyID, so the row identity is Guid.Empty until a save or load assigns one.
		/// </summary>
		public override Guid RowID()
		{
			return CompanyID;
		}

		#region Properties
		public Guid CompanyID { get; set; } = System.Guid.Empty;
		public string CompanyName { get; set; } = "";
		public string Description { get; set; } = "";
		public string Website { get; set; } = "";
		public string CompanyType { get; set; } = "";

		/// <summary>
		/// Joins with a single space even when Description is empty, so CompanyName "North" with an
		/// empty Description gives "North " with a trailing space.
		/// </summary>
		public string FullName
		{
			get { return CompanyName + " " + Description; }
		}

		public Guid LogoFileReferenceID { get; set; } = System.Guid.Empty;

		[System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
		public FileReference LogoFileReference
		{
			// Builds a new FileReference from the stored ID on every read; nothing is cached, so
			// changes to the logo go through LogoFileReferenceID.
			get { return new FileReference(DBInfo, LogoFileReferenceID); }
			// A null value is ignored, so assigning null leaves the old ID in place rather than
			// clearing it.
			set { if(value != null) { LogoFileReferenceID = value.FileReferenceID; } }
		}

		[System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
		public IFileReference ILogoFileReference
		{
			get { return new FileReference(DBInfo, LogoFileReferenceID); }
			set { if(value != null) { LogoFileReferenceID = value.FileReferenceID; } }
		}

		public string FileSyncDirectoryName { get; set; } = "";
		public string FileSyncRootDirectoryName { get; set; } = "";

		public string VRSoilTestFormat { get; set; } = "";
		/// <summary>
		/// ClearObject repeats this default of 6, so the two must change together.
		/// </summary>
		public int SoilSamplingNotificationDaysThreshold { get; set; } = 6;
		public long SoilTestSampleDepth0 { get; set; } = 0;
		public long SoilTestSampleDepth1 { get; set; } = 0;
		public string SoilTestSampleUnit { get; set; } = "";
		public double PolygridSoilTestAreaPerSampleDefault { get; set; } = 0;
		public string PolygridSoilTestSampleLocationSelectionStrategyDefault { get; set; } = string.Empty;

		public string Country { get; set; } = "";
		public string Province { get; set; } = "";
		public string City { get; set; } = "";

		public string DefaultPlantStandUnit { get; set; } = "";

		/// <summary>
		/// Holds the raw stored value. Load and both SQL writes use this field rather than
		/// AcresUnit, so an empty column stays empty in the database while readers of AcresUnit see
		/// "acres".
		/// </summary>
		private string acresUnit = "";
		public string AcresUnit {
			get { return (acresUnit == "" ? "acres" : acresUnit); }
			set { acresUnit = value; }
		}

		#endregion

		#region Constructor
		/// <summary>
		/// Leaves every field at its default and CompanyID empty until Save or Load assigns one.
		/// </summary>
		public Company(DBInfo dbinfo)
		{
			init();
			DBInfo = dbinfo;
		}
		/// <summary>
		/// Loads the given ID at once. If no row matches, the fields keep their defaults but
		/// CompanyID still equals the argument, so a later Save inserts under that ID.
		/// </summary>
		public Company(DBInfo dbinfo, Guid CompanyID)
		{
			init();
			DBInfo = dbinfo;
			Load(CompanyID);
		}
		private void init()
		{
			TableName = "companies";
			ObjectName = "company";
		}
		#endregion			
	
		#region Database Methods
		/// <summary>
		/// Passes false, so neither UpdateSaved nor InsertNew calls NewRevision for this save.
		/// </summary>
		public bool Save(Revision revision)
		{
			return SaveObject(false);
		}
		
		/// <summary>
		/// Records a new revision before the row is written.
		/// </summary>
		public bool Save()
		{
			return SaveObject(true);
		}
		/// <summary>
		/// Chooses UPDATE or INSERT by first querying for the ID. The existence check and the write
		/// each take the lock separately. The result is true whenever the method returns, and
		/// failures surface as exceptions.
		/// </summary>
		private bool SaveObject(bool AddRevision)
		{
			// check if CompanyID is an actual id
			if(CompanyID == Guid.Empty) {
				// A freshly generated GUID cannot match a stored row, so the query below finds
				// nothing and InsertNew runs.
				CompanyID = Guid.NewGuid();
			}
			
			bool Successful = false;
			lock(typeof(DatabaseLocker))
			{
				string sql_checkexists = "SELECT companyid FROM companies WHERE companyid=@companyid";
				
				using (SQLiteConnection conn = new SQLiteConnection(this.DBInfo.ConnectionString))
				{
					using (SQLiteCommand command = new SQLiteCommand(sql_checkexists, conn))
					{
						conn.Open();
						command.Parameters.AddWithValue("@companyid", CompanyID);
        
						using( SRSQLiteDataAdapter adap = new SRSQLiteDataAdapter(command, this.TimingLogger))
						{
							System.Data.DataTable rtbl = new System.Data.DataTable();
							adap.Fill(rtbl);
							// Any matching row counts as existing, whether or not it is deleted,
							// so a soft-deleted company is updated in place rather than inserted
							// again.
							if( rtbl != null && rtbl.Rows.Count  > 0 )
							{
								Successful = true;
							}
						}
					}
					conn.Close();
				}
			}
			
			
			if( Successful )
			{
				UpdateSaved(AddRevision);
			}
			else
			{
				InsertNew(AddRevision);
			}
			
			return true;
		}
		
		
		public bool Reload()
		{
			return Load(CompanyID);
		}
		/// <summary>
		/// Returns false for Guid.Empty without opening a connection, after clearing the object
		/// below.
		/// </summary>
		public bool Load(Guid CompanyIDToLoad)
		{
			bool Successful = false;
			if(CompanyIDToLoad != System.Guid.Empty)
			{
				string sql_checkexists = "SELECT * FROM companies WHERE companyid=@companyid";
				lock(typeof(DatabaseLocker))
				{
					using (SQLiteConnection conn = new SQLiteConnection(this.DBInfo.ConnectionString))
					{
						conn.Open();
						
						using (SQLiteCommand command = new SQLiteCommand(sql_checkexists, conn))
						{
							command.Parameters.AddWithValue("@companyid", CompanyIDToLoad);
							
							using( SRSQLiteDataAdapter adap = new SRSQLiteDataAdapter(command, this.TimingLogger))
							{
								System.Data.DataTable rtbl = new System.Data.DataTable();
								adap.Fill(rtbl);
								if( rtbl != null && rtbl.Rows.Count  > 0 )
								{
									System.Data.DataRow dr = rtbl.Rows[0];
									
									CompanyID = CompanyIDToLoad;

									CompanyName = dr["companyname"].ToString();
									Description = dr["description"].ToString();
									Website = dr["website"].ToString();
									CompanyType = dr["companytype"].ToString();

									// The SQLite integer column arrives as a boxed long. The
									// direct casts here and below throw if the column is NULL or
									// holds another type, whereas ToString turns a NULL into an
									// empty string.
									long Deleted_Int64 = (long)dr["deleted"];
									Deleted = (Deleted_Int64 != 0);

									LogoFileReferenceID = (System.Guid)dr["logofilereferenceid"];
									FileSyncDirectoryName = dr["filesyncdirectoryname"].ToString();
									FileSyncRootDirectoryName = dr["filesyncrootdirectoryname"].ToString();

									VRSoilTestFormat = dr["vrsoiltestformat"].ToString();

									SoilSamplingNotificationDaysThreshold = Convert.ToInt32( dr["soilsamplingnotificationdaysthreshold"] );
									SoilTestSampleDepth0 = (long)dr["soiltestsampledepth0"];
									SoilTestSampleDepth1 = (long)dr["soiltestsampledepth1"];
									SoilTestSampleUnit = dr["soiltestsampleunit"].ToString();

									PolygridSoilTestAreaPerSampleDefault = Convert.ToDouble(dr["polygridsoiltestareapersampledefault"]);
									PolygridSoilTestSampleLocationSelectionStrategyDefault = dr["polygridsoiltestsamplelocationselectionstrategydefault"].ToString();

									Country = dr["country"].ToString();
									Province = dr["province"].ToString();
									City = dr["city"].ToString();

									DefaultPlantStandUnit = dr["defaultplantstandunit"].ToString();

									// Reads into the backing field, so an empty column leaves
									// AcresUnit reporting "acres".
									acresUnit = dr["acresunit"].ToString();
									
									Successful = true;

									ExistsInDatabase = true;
								}
							}
						}
						conn.Close();
					}
				}
			}
			
			// On a miss the object is wiped and ExistsInDatabase is set to false, then CompanyID
			// is restored. Loading an unknown ID X therefore leaves an empty company with ID X,
			// which Save will insert.
			if( ! Successful )
			{
				ClearObject();
				CompanyID = CompanyIDToLoad;
			}
			
			return Successful;
		}
		
		private void UpdateSaved(bool AddRevision)
		{
			// The revision is created before the row is written.
			if( AddRevision )
			{
				NewRevision();
			}
			
			string sqlcommand_text = "UPDATE companies SET companyname=@companyname,description=@description,website=@website,companytype=@companytype,logofilereferenceid=@logofilereferenceid,filesyncdirectoryname=@filesyncdirectoryname,filesyncrootdirectoryname=@filesyncrootdirectoryname,vrsoiltestformat=@vrsoiltestformat,soilsamplingnotificationdaysthreshold=@soilsamplingnotificationdaysthreshold,soiltestsampledepth0=@soiltestsampledepth0,soiltestsampledepth1=@soiltestsampledepth1,soiltestsampleunit=@soiltestsampleunit,polygridsoiltestareapersampledefault=@polygridsoiltestareapersampledefault,polygridsoiltestsamplelocationselectionstrategydefault=@polygridsoiltestsamplelocationselectionstrategydefault,country=@country,province=@province,city=@city,defaultplantstandunit=@defaultplantstandunit,acresunit=@acresunit,deleted=@deleted  WHERE companyid=@companyid;";
			lock(typeof(DatabaseLocker))
			{
				using (SQLiteConnection conn = new SQLiteConnection(this.DBInfo.ConnectionString))
				{
					conn.Open();
					using (SQLiteCommand command = new SQLiteCommand(sqlcommand_text, conn))
					{
						command.Parameters.AddWithValue("@companyname", CompanyName);
						command.Parameters.AddWithValue("@description", Description);
						command.Parameters.AddWithValue("@website", Website);
						command.Parameters.AddWithValue("@companytype", CompanyType);
						command.Parameters.AddWithValue("@logofilereferenceid", LogoFileReferenceID);
						command.Parameters.AddWithValue("@companyid", CompanyID);
						command.Parameters.AddWithValue("@filesyncdirectoryname", FileSyncDirectoryName);
						command.Parameters.AddWithValue("@filesyncrootdirectoryname", FileSyncRootDirectoryName);
						command.Parameters.AddWithValue("@vrsoiltestformat", VRSoilTestFormat);
						command.Parameters.AddWithValue("@soilsamplingnotificationdaysthreshold", SoilSamplingNotificationDaysThreshold);
						command.Parameters.AddWithValue("@soiltestsampledepth0", SoilTestSampleDepth0);
						command.Parameters.AddWithValue("@soiltestsampledepth1", SoilTestSampleDepth1);
						command.Parameters.AddWithValue("@soiltestsampleunit", SoilTestSampleUnit);

						command.Parameters.AddWithValue("@polygridsoiltestareapersampledefault", PolygridSoilTestAreaPerSampleDefault);
						command.Parameters.AddWithValue("@polygridsoiltestsamplelocationselectionstrategydefault", PolygridSoilTestSampleLocationSelectionStrategyDefault);

						command.Parameters.AddWithValue("@country", Country);
						command.Parameters.AddWithValue("@province", Province);
						command.Parameters.AddWithValue("@city", City);

						command.Parameters.AddWithValue("@defaultplantstandunit", DefaultPlantStandUnit);
						command.Parameters.AddWithValue("@acresunit", acresUnit);

						// Stored as 0 or 1; Load treats any nonzero value as deleted.
						long Deleted_Int64 = (Deleted ? 1 : 0);

						command.Parameters.AddWithValue("@deleted", Deleted_Int64);
						command.ExecuteNonQuery();
					}
					conn.Close();
				}
			}
			
			ExistsInDatabase = true;

			// The event fires only after the connection is closed and the lock is released. It is
			// skipped when DBInfo has no event source.
			if (DBInfo.CREventSource != null)
			{
				DBInfo.CREventSource.Company_Changed(CompanyID, CREventTypeVerb.Update);
			}
		}
			
		private void InsertNew(bool AddRevision)
		{
			if( AddRevision )
			{
				NewRevision();
			}
			
			string sqlcommand_text = "INSERT INTO companies (companyid,deleted,companyname,description,website,companytype,logofilereferenceid,filesyncdirectoryname,filesyncrootdirectoryname,vrsoiltestformat,soilsamplingnotificationdaysthreshold,soiltestsampledepth0,soiltestsampledepth1,soiltestsampleunit,polygridsoiltestareapersampledefault,polygridsoiltestsamplelocationselectionstrategydefault,country,province,city,defaultplantstandunit,acresunit) VALUES (@companyid,@deleted,@companyname,@description,@website,@companytype,@logofilereferenceid,@filesyncdirectoryname,@filesyncrootdirectoryname,@vrsoiltestformat,@soilsamplingnotificationdaysthreshold,@soiltestsampledepth0,@soiltestsampledepth1,@soiltestsampleunit,@polygridsoiltestareapersampledefault,@polygridsoiltestsamplelocationselectionstrategydefault,@country,@province,@city,@defaultplantstandunit,@acresunit);";
			lock(typeof(DatabaseLocker))
			{
				using (SQLiteConnection conn = new SQLiteConnection(this.DBInfo.ConnectionString))
				{
					conn.Open();
					using (SQLiteCommand command = new SQLiteCommand(sqlcommand_text, conn))
					{
						command.Parameters.AddWithValue("@companyname", CompanyName);
						command.Parameters.AddWithValue("@description", Description);
						command.Parameters.AddWithValue("@website", Website);
						command.Parameters.AddWithValue("@companytype", CompanyType);
						command.Parameters.AddWithValue("@logofilereferenceid", LogoFileReferenceID);
						command.Parameters.AddWithValue("@companyid", CompanyID);
						command.Parameters.AddWithValue("@filesyncdirectoryname", FileSyncDirectoryName);
						command.Parameters.AddWithValue("@filesyncrootdirectoryname", FileSyncRootDirectoryName);
						command.Parameters.AddWithValue("@vrsoiltestformat", VRSoilTestFormat);
						command.Parameters.AddWithValue("@soilsamplingnotificationdaysthreshold", SoilSamplingNotificationDaysThreshold);
						command.Parameters.AddWithValue("@soiltestsampledepth0", SoilTestSampleDepth0);
						command.Parameters.AddWithValue("@soiltestsampledepth1", SoilTestSampleDepth1);
						command.Parameters.AddWithValue("@soiltestsampleunit", SoilTestSampleUnit);

						command.Parameters.AddWithValue("@polygridsoiltestareapersampledefault", PolygridSoilTestAreaPerSampleDefault);
						command.Parameters.AddWithValue("@polygridsoiltestsamplelocationselectionstrategydefault", PolygridSoilTestSampleLocationSelectionStrategyDefault);

						command.Parameters.AddWithValue("@country", Country);
						command.Parameters.AddWithValue("@province", Province);
						command.Parameters.AddWithValue("@city", City);

						command.Parameters.AddWithValue("@defaultplantstandunit", DefaultPlantStandUnit);
						command.Parameters.AddWithValue("@acresunit", acresUnit);

						long Deleted_Int64 = (Deleted ? 1 : 0);

						command.Parameters.AddWithValue("@deleted", Deleted_Int64);
						command.ExecuteNonQuery();
					}
					conn.Close();
				}
			}
			
			// Ends the same way UpdateSaved does, except that the event verb is Create.
			ExistsInDatabase = true;

			if (DBInfo.CREventSource != null)
			{
				DBInfo.CREventSource.Company_Changed(CompanyID, CREventTypeVerb.Create);
			}
		}	
		
		/// <summary>
		/// Resets every field to the defaults the property initializers use, including the
		/// threshold of 6 and an empty CompanyID. Deleted is not changed here.
		/// </summary>
		private void ClearObject()
		{
			CompanyID = System.Guid.Empty;
			CompanyName = "";
			Description = "";
			Website = "";
			CompanyType = "";
			
			LogoFileReferenceID = System.Guid.Empty;
			FileSyncDirectoryName = "";
			FileSyncRootDirectoryName = "";

			VRSoilTestFormat = "";
			SoilSamplingNotificationDaysThreshold = 6;
			SoilTestSampleDepth0 = 0;
			SoilTestSampleDepth1 = 0;
			SoilTestSampleUnit = "";
			PolygridSoilTestAreaPerSampleDefault = 0;
			PolygridSoilTestSampleLocationSelectionStrategyDefault = string.Empty;

			Country = "";
			Province = "";
			City = "";

			DefaultPlantStandUnit = "";
			acresUnit = "";

			ExistsInDatabase = false;
		}
		public void Delete()
		{
			Delete(true);
		}
		/// <summary>
		/// Soft delete: sets deleted to 1 instead of removing the row. The optional deleted
		/// revision is recorded before the update.
		/// </summary>
		public void Delete(bool AddRevision)
		{
			if( AddRevision )
			{
				NewDeletedRevision();
			}
			
			// Captured here because ClearObject below resets CompanyID to empty before the event
			// is raised.
			Guid deletedCompanyID = CompanyID;

			lock(typeof(DatabaseLocker))
			{
				string sqlcommand_text = "Update companies set deleted = 1 WHERE companyid=@companyid";
				using (SQLiteConnection conn = new SQLiteConnection(this.DBInfo.ConnectionString))
				{
					using (SQLiteCommand command = new SQLiteCommand(sqlcommand_text, conn))
					{
						conn.Open();
						command.Parameters.AddWithValue("@companyid", CompanyID);
						command.ExecuteNonQuery();
						ClearObject();
					}
					conn.Close();
				}
			}
			// Set after ClearObject, so the emptied object still reports itself as deleted.
			Deleted = true;

			if (DBInfo.CREventSource != null)
			{
				DBInfo.CREventSource.Company_Changed(deletedCompanyID, CREventTypeVerb.Destroy);
			}
		}
		#endregion

		#region Comparisons
		/// <summary>
		/// Uses string.CompareTo, which compares by the current culture; a null CompanyName on this
		/// instance throws.
		/// </summary>
		public int CompareTo(Company other)
		{
			// A company always sorts before another company with a "greater" company name
			return this.CompanyName.CompareTo(other.CompanyName);
		}
		public int CompareTo(ICompany other)
		{
			// A company always sorts before another company with a "greater" company name
			return this.CompanyName.CompareTo(other.CompanyName);
		}
		#endregion

		#region Other Methods
		/// <summary>
		/// Passes this company together with the unchanged farm and season to the note manager.
		/// </summary>
		public ICompanyFarmResponsibilityNote IGetCompanyFarmResponsibilityNotes(IFarm farm, string season)
		{
			return CompanyFarmResponsibilityNote_Manager.GetCompanyFarmResponsibilityNotes(this, farm, season);
		}

		public List<ICompanyFarmResponsibility> IGetResponsibilities(IFarm farm, string season, string responsibility)
		{
			CompanyFarmResponsibility_Manager m = new CompanyFarmResponsibility_Manager();

			// Casts each element of the manager's list into a new list of the interface type.
			return m.GetResponsibilities(this, farm, season, responsibility).Cast<ICompanyFarmResponsibility>().ToList();
		}

		public ICompanyDefaultMapBuilder DefaultMapBuilder()
		{
			return Company_Manager.CompanyDefaultMapBuilder(this);
		}
		#endregion
	}
}
