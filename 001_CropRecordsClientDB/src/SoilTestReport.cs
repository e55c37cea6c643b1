/*
 * Persists a soil test report as one row of the SQLite table "soiltestreports". Construction with
 * an ID calls Load, which fills the fields from the row or clears the object while keeping the
 * requested ID. SaveObject assigns a new Guid when the ID is empty, then chooses UPDATE or INSERT
 * by first selecting the ID. Save() and Delete() add a local revision first, while Save(Revision)
 * and Delete(false) do not. Every database access holds a lock on typeof(DatabaseLocker) and opens
 * its own connection from DBInfo.ConnectionString.
 */
namespace CropRecordsClientDB
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using CropRecordsPCL.Models;
    using System.Data;
    using System.Data.SQLite;
    using CropRecordsClientDB_Standard.Database.SQLiteWrapper;
     
     public class SoilTestReport : ReportBaseRow, CropRecordsPCL.Models.ISoilTestReport
     {
	   /// <summary>
	   /// Exposes SoilTestReportID as the row key to callers that only see the base type.
	   /// </summary>
	   public override Guid RowID() { return SoilTestReportID;  }
	    
	    private Guid _FarmContactID = Guid.Empty;
	
		/// <summary>
		/// The optional farm contact linked to this report. This is used to manage not having to select farm and farm contact on the fly in the price reconciliation when exporting to JalmeDor Web.
                /// </summary>
	public Guid FarmContactID
	{
		get { return _FarmContactID; }
		set { _FarmContactID = value; }
	}
	    private string _ReportDataVersion = "";
	
		/// <summary>
		/// The version of the report data in the database
                /// </summary>
	public string ReportDataVersion
	{
		get { return _ReportDataVersion; }
		set { _ReportDataVersion = value; }
	}
	    private string _ReportDataJSON = "";
	
		/// <summary>
		/// The report data
                /// </summary>
	public string ReportDataJSON
	{
		get { return _ReportDataJSON; }
		set { _ReportDataJSON = value; }
	}
	    private string _Format = "";
	
		/// <summary>
		/// The format for the report data. 1. Base64 2. USDriverFormat.SecondaryPlant
                /// </summary>
	public string Format
	{
		get { return _Format; }
		set { _Format = value; }
	}
	    /// <summary>
	    /// The getter constructs a new Farm_Desktop from DBInfo and _FarmID on every read. The
	    /// setter ignores null, so assigning null leaves the current farm ID unchanged.
	    /// </summary>
	    [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
	    public CropRecordsPCL.Models.IFarm IFarm { 
		
		get
		{	
			return new Farm_Desktop(this.DBInfo, this._FarmID);
		} 
		set
		{
			if (value != null)
			{
				this._FarmID = value.FarmID;
			}
		} 
	}
	    
   	/// <summary>
   	/// Guid.Empty marks a report with no ID yet. SaveObject replaces it with a new Guid, and Load
   	/// skips the query for it.
   	/// </summary>
   	public Guid SoilTestReportID  { get; set; } = Guid.Empty;
	    
	    /// <param name="dbinfo">Required to dictate which database to use</param>
	    public SoilTestReport(DBInfo dbinfo)
	    {
		
		init();
		this.DBInfo = dbinfo;
	    }
	    
	    /// <param name="dbinfo">Required to dictate which database to use</param>
	    /// <param name="SoilTestReportID">Load by SoilTestReportID</param>
	    public SoilTestReport(DBInfo dbinfo, Guid SoilTestReportID)
	    {
	       init();
	       this.DBInfo = dbinfo;
	       Load(SoilTestReportID);
	    }
	    
	    private void init()
	    {
		TableName = "soiltestreports";
		ObjectName = "soiltestreport";
	    }
	    
	    /// <summary>
	    /// Reloads the current SoilTestReport from the database
	    /// </summary>
	    /// <returns>True if load was successful, False if Load has failed</returns>
	    public bool Reload()
	    {
		return Load(SoilTestReportID);
	    }
	    
	    /// <summary>
	    /// Load SoilTestReport from the database using the SoilTestReportID
	    /// </summary>
	    /// <returns>True if load was successful</returns>
	    public  bool Load(Guid SoilTestReportIDToLoad)
	    {
		bool returnValue = false;
	       
		if(SoilTestReportIDToLoad != Guid.Empty)
		{
		    lock(typeof(DatabaseLocker))
		    {
			using (SQLiteConnection conn = new SQLiteConnection(this.DBInfo.ConnectionString))
			{
			    using (SQLiteCommand cmd = new SQLiteCommand("SELECT * FROM soiltestreports WHERE soiltestreportid=@soiltestreportid", conn))
			    {
				 cmd.Parameters.AddWithValue("@soiltestreportid", SoilTestReportIDToLoad);

				conn.Open();
	  
				using (SRSQLiteDataAdapter sda = new SRSQLiteDataAdapter(cmd, TimingLogger))
				{
	  
				    DataTable dt = new DataTable();
				    sda.Fill(dt);
	  
				    if(dt != null && dt.Rows.Count > 0)
				    {
					DataRow row = dt.Rows[0];
					SoilTestReportID = SoilTestReportIDToLoad;
					_FarmID = new Guid(row["farmid"].ToString());
					_FarmContactID = new Guid(row["farmcontactid"].ToString());
					_Description = row["description"].ToString();
					_Format = row["format"].ToString();
					_ReportDataVersion = row["reportdataversion"].ToString();
					_ReportDataJSON = row["reportdatajson"].ToString();
					    _ReportDate = new DateTime((long)row["reportdate"], DateTimeKind.Utc);
					
					long  varDeleted =  (long)row["deleted"]; 
					Deleted = varDeleted == 0 ? false : true; 
					
					ExistsInDatabase = true;
					
					returnValue = true;
				    }
				}
				conn.Close();
			    }
			}
		    }
		}
		
		// A failed load resets every field and then restores the requested ID, so a later Save
		// inserts a new row under that ID. For example, Load(X) with X absent leaves
		// SoilTestReportID = X.
		if(returnValue == false)
		{
		    ClearObject();
		    SoilTestReportID = SoilTestReportIDToLoad;
		}
		return returnValue;
	    }
	    
	    /// <summary>
	    /// Clears the data object
	    /// </summary>
	    private  void ClearObject()
	    {
			SoilTestReportID = Guid.Empty;
		_FarmID = Guid.Empty;
		_FarmContactID = Guid.Empty;
		_Description = "";
		_Format = "";
		_ReportDataVersion = "";
		_ReportDataJSON = "";
		    // The cleared date is the current UTC time, not a fixed value, so two cleared objects
		    // differ in ReportDate.
		    _ReportDate = DateTime.UtcNow;
	        Deleted = false;
	    }
	    
	   
	    
	    /// <summary>
	    /// Save contents to database.
	    /// </summary>
	    /// <param name="revision">Integration version being applied to this object</param>
	    public void Save(Revision revision)
	    {
		// Save using existing revision
		SaveObject(false);
	    }

	    /// <summary>
	    /// Save contents to database. Marks any edit as made locally
	    /// </summary>
	    public override bool Save()
	    {
		// Save and create a new revision
		SaveObject(true);
		return true;
	    }
	    
	    /// <summary>
	    /// Core save method
	    /// </summary>
	    /// <param name="AddRevision">Adds a revision, marking the change as local</param>
	    private void SaveObject(bool AddRevision)
	    {
	       if(SoilTestReportID == Guid.Empty)
	       {
		    SoilTestReportID = Guid.NewGuid();
	       }
	       
	       bool update = false;
	       
	       lock(typeof(DatabaseLocker))
	       {
		    string sqlStatement = "Select soiltestreportid From soiltestreports WHERE soiltestreportid = @soiltestreportid";
		    using (SQLiteConnection conn = new SQLiteConnection(this.DBInfo.ConnectionString))
		    {
			using (SQLiteCommand cmd = new SQLiteCommand(sqlStatement, conn))
			{
			      conn.Open();
	  
			      cmd.Parameters.AddWithValue("@soiltestreportid", SoilTestReportID);
	  
			      using (SRSQLiteDataAdapter sda = new SRSQLiteDataAdapter(cmd, TimingLogger))
			      {
				    DataTable dt = new DataTable();
				    sda.Fill(dt);
	  
				    if(dt != null && dt.Rows.Count > 0)
				    {
					update = true;
				    }
			      }
			}
			conn.Close();
		    }
	       }
	       
	       if(update == true)
	       {
		  UpdateSaved(AddRevision);
	       }
	       else
	       {
		   InsertNew(AddRevision);
	       }
	    }
	
	    /// <summary>
	    /// NewRevision runs before the UPDATE when AddRevision is true. ReportDate is written as
	    /// its Ticks, so only the instant is stored and Load always reads it back as UTC. Deleted
	    /// becomes 0 or 1.
	    /// </summary>
	    private  void UpdateSaved(bool AddRevision)
	    {
		if(AddRevision == true)
	       {
		    NewRevision();
	       }
	       
	       lock(typeof(DatabaseLocker))
	       {
		    string sqlStatement = "UPDATE soiltestreports SET farmid=@farmid,farmcontactid=@farmcontactid,description=@description,format=@format,reportdataversion=@reportdataversion,reportdatajson=@reportdatajson,reportdate=@reportdate,deleted=@deleted WHERE soiltestreportid=@soiltestreportid;";
		    using (SQLiteConnection conn = new SQLiteConnection(this.DBInfo.ConnectionString))
		    {
			conn.Open();
			
			using (SQLiteCommand cmd = new SQLiteCommand(sqlStatement, conn))
			{
			    cmd.Parameters.AddWithValue("@farmid",this._FarmID);
			    cmd.Parameters.AddWithValue("@farmcontactid",this._FarmContactID);
			    cmd.Parameters.AddWithValue("@description",this._Description);
			    cmd.Parameters.AddWithValue("@format",this._Format);
			    cmd.Parameters.AddWithValue("@reportdataversion",this._ReportDataVersion);
			    cmd.Parameters.AddWithValue("@reportdatajson",this._ReportDataJSON);
				cmd.Parameters.AddWithValue("@reportdate", this._ReportDate.Ticks);
			    cmd.Parameters.AddWithValue("@soiltestreportid",this.SoilTestReportID);
			    	
				long deletedLong = Deleted == false ? 0 : 1;
				cmd.Parameters.AddWithValue("@deleted", deletedLong);    
			    
			    cmd.ExecuteNonQuery();
			}
			conn.Close();
		    }
		    ExistsInDatabase = true;
	       }
	    }
	
		/// <summary>
		/// Same parameters and conversions as UpdateSaved, with an INSERT that supplies every
		/// column, including the generated or loaded ID.
		/// </summary>
		private  void InsertNew(bool AddRevision)
		{
		    if(AddRevision == true)
	       {
		    NewRevision();
	       }
	       
	       lock(typeof(DatabaseLocker))
	       {
		    string sqlStatement = "INSERT INTO soiltestreports (soiltestreportid,deleted,farmid,farmcontactid,description,format,reportdataversion,reportdatajson,reportdate) VALUES (@soiltestreportid,@deleted,@farmid,@farmcontactid,@description,@format,@reportdataversion,@reportdatajson,@reportdate);";
		    using (SQLiteConnection conn = new SQLiteConnection(this.DBInfo.ConnectionString))
		    {
			conn.Open();
			
			using (SQLiteCommand cmd = new SQLiteCommand(sqlStatement, conn))
			{
			    cmd.Parameters.AddWithValue("@farmid",this._FarmID);
			    cmd.Parameters.AddWithValue("@farmcontactid",this._FarmContactID);
			    cmd.Parameters.AddWithValue("@description",this._Description);
			    cmd.Parameters.AddWithValue("@format",this._Format);
			    cmd.Parameters.AddWithValue("@reportdataversion",this._ReportDataVersion);
			    cmd.Parameters.AddWithValue("@reportdatajson",this._ReportDataJSON);
				cmd.Parameters.AddWithValue("@reportdate", this._ReportDate.Ticks);
			    cmd.Parameters.AddWithValue("@soiltestreportid",this.SoilTestReportID);
			    	
				long deletedLong = Deleted == false ? 0 : 1;
				cmd.Parameters.AddWithValue("@deleted", deletedLong);  
			 
			    cmd.ExecuteNonQuery();
			}
			conn.Close();
		    }
		    ExistsInDatabase = true;
	       }
		}

	     /// <summary>
	     /// Delete this object
	     /// </summary>
         public override bool Delete()
	    {
		 Delete(true);
            return true;

	     }
	     
	     /// <summary>
	     /// Deletes SoilTestReport.
	     /// </summary>
	    /// <param name="AddRevision">Add a Revision on Delete, used to mark a change as local</param>
	    public void Delete(bool AddRevision)
	    {
		if(AddRevision == true)
	       {
		    NewDeletedRevision();
	       }
		
		 lock(typeof(DatabaseLocker))
	       {
	            string sqlStatement = "Update soiltestreports set deleted = 1 WHERE soiltestreportid=@soiltestreportid";
		    using (SQLiteConnection conn = new SQLiteConnection(this.DBInfo.ConnectionString))
		    {
			using (SQLiteCommand cmd = new SQLiteCommand(sqlStatement, conn))
			{
			    conn.Open();
			    cmd.Parameters.AddWithValue("@soiltestreportid", SoilTestReportID);
			    cmd.ExecuteNonQuery();
 
 			    ClearObject();
			}
			conn.Close();
		    }
	       }
		
		 // Set after ClearObject, which had reset Deleted to false.
		 Deleted = true;
	    }
	    
	    /// <summary>
	    /// The report itself is passed to SoilTestReport_Manager, and each result is cast to the
	    /// interface type.
	    /// </summary>
	    public List<CropRecordsPCL.Models.ISoilTestReportField> ISoilTestReportFields()
	    {
			return SoilTestReport_Manager.SoilTestReportFields(this).Cast<CropRecordsPCL.Models.ISoilTestReportField>().ToList();
	    }
    }
}
