using CropRecordsClientDB_Standard.Database.SQLiteWrapper;
using CropRecordsPCL.Enums;
using CropRecordsPCL.Models;
using CropRecordsPCL.Sync;
using Newtonsoft.Json.Linq;
using Scrutor;
using System;
using System.Data;
using System.Data.SQLite;
using System.Runtime.CompilerServices;

namespace CropRecordsClientDB
{
	/// <summary>
	/// An invoice row in the local database; deletes are soft, setting the deleted flag instead of
	/// removing the row.
	/// </summary>
	public class CompanyInvoice : BaseRow, ICompanyInvoice
    {
        public override Guid RowID()
        {
            return CompanyInvoiceID;
        }

        public Company Company
        {
            // Each read builds a new Company and loads it from the database.
            get { return new Company(DBInfo, CompanyID); }
            set
            {
                // Assigning null is ignored and keeps the current CompanyID.
                if (value != null)
                {
                    CompanyID = value.CompanyID;
                }
            }
        }

        /// <summary>
        /// Released indicates if the invoice has been released to the grower for viewing/downloading
        /// </summary>
        public bool Released { get; set; }

        /// <summary>
        /// Gets or sets the id for the CompanyInvoiceID
        /// </summary>
        /// <returns></returns>
        public Guid CompanyInvoiceID { get; set; } = Guid.Empty;

        /// <summary>
        /// Gets or sets the id for the CompanyID
        /// </summary>
        /// <returns></returns>
        public Guid CompanyID { get; set; } = Guid.Empty;

        /// <summary>
        /// Gets or sets the id for the GrowerID
        /// </summary>
        /// <returns></returns>
        public Guid GrowerID { get; set; } = Guid.Empty;

        /// <summary>
        /// Gets or sets the id for the InvoiceJson
        /// </summary>
        /// <returns></returns>
        public string InvoiceJson { get; set; } = "";

        /// <summary>
        /// Gets or sets the id for the InvoiceDateTicks
        /// </summary>
        /// <returns></returns>
        public long InvoiceDateTicks { get; set; } = DateTime.UtcNow.Ticks;

        /// <summary>
        /// Gets or sets the id for the InvoiceDescription
        /// </summary>
        /// <returns></returns>
        public string InvoiceDescription { get; set; } = "";

        /// <summary>
        /// Gets or sets the id for the InvoiceType
        /// </summary>
        /// <returns></returns>
        public string InvoiceType { get; set; } = "";

        /// <summary>
        /// Gets or sets the id for the Season
        /// </summary>
        /// <returns></returns>
        public string Season { get; set; } = "";

        /// <summary>
        /// This constructor is used by SRDI Lifetime Scoped Services
        /// </summary>
        /// <param name="dbinfo"></param>
        public CompanyInvoice(DBInfo dbinfo)
        {
            init();
            this.DBInfo = dbinfo;
        }
        /// <summary>
        /// This will load the record as long as the CompanyInvoice id is not Guid.Empty
        /// </summary>
        public CompanyInvoice(DBInfo dbinfo, Guid companyInvoiceID)
        {
            // init must run first so TableName and ObjectName are set before Load.
            init();

            this.DBInfo = dbinfo;

            Load(companyInvoiceID);
        }
        private void init()
        {
            TableName = "companyinvoices";
            ObjectName = "companyinvoice";
        }

        /// <summary>
        /// Reload will reload the data from the database for this object.
        /// If the object does not exist in the database it will return false
        /// </summary>
        /// <returns>returns true or false indicating whether or not load was successful</returns>
        public bool Reload()
        {
	        return Load(CompanyInvoiceID);
        }
        
        /// <summary>
        /// This function will load the object from the database if it already exists there.
        /// If it does not exist, it will return false.
        /// </summary>
        /// <param name="companyInvoiceIDToLoad"></param>
        /// <returns>returns true or false indicating whether or not load was successful</returns>
        public bool Load(Guid companyInvoiceIDToLoad)
        {
	        bool LoadedOK = false;
	        // Guid.Empty skips the query and always gives an empty object with false returned.
	        if (companyInvoiceIDToLoad != Guid.Empty)
	        {
		        String sqlstatement = "SELECT * FROM companyinvoices WHERE companyinvoiceid=@companyinvoiceid";
		        // Every read and write in this class takes the same lock on DatabaseLocker, so
		        // database access through these methods runs one at a time.
		        lock (typeof(DatabaseLocker))
		        {
			        using (SQLiteConnection conn = new SQLiteConnection(DBInfo.ConnectionString))
			        {
				        conn.Open();
				        using (SQLiteCommand cmd = new SQLiteCommand(sqlstatement, conn))
				        {
					        cmd.Parameters.AddWithValue("@companyinvoiceid", companyInvoiceIDToLoad);
					        using (SRSQLiteDataAdapter da = new SRSQLiteDataAdapter(cmd, TimingLogger))
                            {
						        DataTable dt = new DataTable();
						        da.Fill(dt);
						        if (dt != null)
                                {
							        if (dt.Rows.Count > 0)
                                    {
								        DataRow dr1 = dt.Rows[0];
								        LoadFromDataRow(dr1);
								        LoadedOK = true;
							        }
						        }
					        }
				        }

				        conn.Close();
			        }
		        }
	        }
	
	        // When no row is found, the fields are reset but the requested id is kept, so a later
	        // Save inserts under that id.
	        if (!LoadedOK)
	        {
		        //Object does not exist in the database so make this object empty
		        ClearObject();
		        CompanyInvoiceID = companyInvoiceIDToLoad;
	        }
	
	        return LoadedOK;
        }
        
        /// <summary>
        /// This function is used by Load to load all parameters from a database row.
        /// </summary>
        /// <param name="dr1"></param>
        public void LoadFromDataRow(DataRow dr1)
        {
	        // The casts need the columns to come back as Guid and long; other stored types throw
	        // InvalidCastException.
	        CompanyInvoiceID = (Guid) dr1["companyinvoiceid"];
	        CompanyID = (Guid) dr1["companyid"];
	        GrowerID = (Guid) dr1["growerid"];
	        InvoiceJson = dr1["invoicejson"].ToString();
	        InvoiceDateTicks = (long) dr1["invoicedateticks"];
	        InvoiceDescription = dr1["invoicedescription"].ToString();
	        // Flags are stored as integers; any nonzero value reads as true.
	        long Released_temp = (long) dr1["released"];
            Released = Released_temp != 0;
	        InvoiceType = dr1["invoicetype"].ToString();
	        Season = dr1["season"].ToString();
	        long Deleted_temp = (long) dr1["deleted"];
            Deleted = Deleted_temp != 0;
	
	        ExistsInDatabase = true;
	
        }

        private void ClearObject()
        {
	        CompanyInvoiceID = Guid.Empty;
	        CompanyID = Guid.Empty;
	        GrowerID = Guid.Empty;
	        InvoiceJson = "";
	        // The invoice date resets to the current UTC time, not zero.
	        InvoiceDateTicks = DateTime.UtcNow.Ticks;
	        InvoiceDescription = "";
	        Released = false;
	        InvoiceType = "";
	        Season = "";
	        Deleted = false;
        }

        /// <summary>
        /// This method is used by the Synchronization process - we don't save a new revision.
        /// </summary>
        public void Save(Revision revision)
        {
	        // The revision argument is not used; passing one only selects the no-new-revision
	        // path.
	        SaveObject(false);
        }
        
        public void Save()
        {
	        SaveObject(true);
        }
        
        private void SaveObject(bool AddRevision)
        {
	        //If it was a new CompanyInvoice - give it an id
	        if (CompanyInvoiceID == Guid.Empty)
                CompanyInvoiceID = Guid.NewGuid();
	        
	
	        // Checking first picks UPDATE or INSERT; the plain INSERT below would fail on a
	        // duplicate id.
	        bool RecordExists = false;
	        
	        //Check to see if the id already exists to determine if the object exists in the database
	        lock (typeof(DatabaseLocker))
	        {
		        String sqlstatement = "Select companyinvoiceid From companyinvoices WHERE companyinvoiceid = @companyinvoiceid";
		        using (SQLiteConnection conn = new SQLiteConnection(DBInfo.ConnectionString))
                {
			        using (SQLiteCommand cmd = new SQLiteCommand(sqlstatement, conn)) 
			        {
				        conn.Open();
				        cmd.Parameters.AddWithValue("@companyinvoiceid", CompanyInvoiceID);
				        using (SRSQLiteDataAdapter da = new SRSQLiteDataAdapter(cmd, TimingLogger))
				        {
					        DataTable dt = new DataTable();
					        da.Fill(dt);
					        if (dt != null) {
						        if (dt.Rows.Count > 0) 
						        {
							        RecordExists = true;
						        }
					        }
				        }

				        conn.Close();
			        }                    
		        }
	        }

	        if (RecordExists)
	        {
		        //We need to update the existing record
		        UpdateSaved(AddRevision);
	        }
	        else
	        {
		        //We need to insert this object as a new record
		        InsertNew(AddRevision);
	        }
        }
        
        private void UpdateSaved(bool AddRevision)
        {
	        //If being called from the user's app and not the Revision Loader App...
	        //Then we need to add a new Revision.
	        if (AddRevision)
                NewRevision();
	        
	        lock (typeof(DatabaseLocker))
	        {
		        String sqlstatement = "UPDATE companyinvoices SET companyid=@companyid,growerid=@growerid,invoicejson=@invoicejson,invoicedateticks=@invoicedateticks,invoicedescription=@invoicedescription,released=@released,invoicetype=@invoicetype,season=@season,deleted=@deleted WHERE companyinvoiceid=@companyinvoiceid;";
		        using (SQLiteConnection conn = new SQLiteConnection(DBInfo.ConnectionString))
                {
			        conn.Open();

			        using (SQLiteCommand cmd = new SQLiteCommand(sqlstatement, conn)) {
				        cmd.Parameters.AddWithValue("@companyid", CompanyID);
				        cmd.Parameters.AddWithValue("@growerid", GrowerID);
				        cmd.Parameters.AddWithValue("@invoicejson", InvoiceJson);
				        cmd.Parameters.AddWithValue("@invoicedateticks", InvoiceDateTicks);
				        cmd.Parameters.AddWithValue("@invoicedescription", InvoiceDescription);
				        long Released_val = (Released ? 1 : 0);
				        cmd.Parameters.AddWithValue("@released", Released_val);
				        cmd.Parameters.AddWithValue("@invoicetype", InvoiceType);
				        cmd.Parameters.AddWithValue("@season", Season);
				        long Deleted_val = (Deleted ? 1 : 0);
				        cmd.Parameters.AddWithValue("@deleted", Deleted_val);
				        cmd.Parameters.AddWithValue("@companyinvoiceid", CompanyInvoiceID);

				        cmd.ExecuteNonQuery();
			        }

			        conn.Close();
		        }
		        // Change notices are raised only when an event source is set.
		        ExistsInDatabase = true;

		        //Raise the Event that the object changed
		        if (DBInfo.CREventSource != null)
	                DBInfo.CREventSource.CompanyInvoice_Changed(CompanyInvoiceID, CompanyID, GrowerID, InvoiceType, CREventTypeVerb.Update);
	        }
        }
        
        private void InsertNew(bool AddRevision)
        {
	
	        //If being called from the user's app and not the Revision Loader App...
	        //Then we need to add a new Revision.
	        if (AddRevision)
                NewRevision();
	
	        lock (typeof(DatabaseLocker))
	        {
		        // Unlike the bulk path, this INSERT has no OR REPLACE and fails if the id already
		        // exists.
		        String sqlstatement = "INSERT INTO companyinvoices (companyinvoiceid,deleted,companyid,growerid,invoicejson,invoicedateticks,invoicedescription,released,invoicetype,season) VALUES (@companyinvoiceid,@deleted,@companyid,@growerid,@invoicejson,@invoicedateticks,@invoicedescription,@released,@invoicetype,@season);";
		        using (SQLiteConnection conn = new SQLiteConnection(DBInfo.ConnectionString))
                {
			        conn.Open();
			        using (SQLiteCommand cmd = new SQLiteCommand(sqlstatement, conn)) {
				        cmd.Parameters.AddWithValue("@companyinvoiceid", CompanyInvoiceID);
				        cmd.Parameters.AddWithValue("@companyid", CompanyID);
				        cmd.Parameters.AddWithValue("@growerid", GrowerID);
				        cmd.Parameters.AddWithValue("@invoicejson", InvoiceJson);
				        cmd.Parameters.AddWithValue("@invoicedateticks", InvoiceDateTicks);
				        cmd.Parameters.AddWithValue("@invoicedescription", InvoiceDescription);
				        long Released_val = (Released ? 1 : 0);
				        cmd.Parameters.AddWithValue("@released", Released_val);
				        cmd.Parameters.AddWithValue("@invoicetype", InvoiceType);
				        cmd.Parameters.AddWithValue("@season", Season);
				        long Deleted_val = (Deleted ? 1 : 0);
				        cmd.Parameters.AddWithValue("@deleted", Deleted_val);

				        cmd.ExecuteNonQuery();
			        }
			        conn.Close();
		        }
		        ExistsInDatabase = true;
	
		        //Raise the Event that the object changed
		        if (DBInfo.CREventSource != null)
		        {
			        DBInfo.CREventSource.CompanyInvoice_Changed(CompanyInvoiceID, CompanyID, GrowerID, InvoiceType, CREventTypeVerb.Create);
		        }
	        }
        }

        public void Delete()
        {
	        Delete(true);
        }
        /// <summary>
        /// Soft delete: the row stays with deleted = 1.
        /// </summary>
        public void Delete(bool AddRevision)
        {
	        if (AddRevision)
                NewDeletedRevision();

	        // The identifying fields are copied first because ClearObject below empties them, and
	        // the notice needs the original values.
	        var deleteEventRowID = CompanyInvoiceID;
	        var deleteEventCompanyID = CompanyID;
	        var deleteEventGrowerID = GrowerID;
	        var deleteEventInvoiceType = InvoiceType;
	
	        lock (typeof(DatabaseLocker))
	        {
		        String sqlstatement = "Update companyinvoices set deleted = 1 WHERE companyinvoiceid=@companyinvoiceid";
		        using (SQLiteConnection conn = new SQLiteConnection(DBInfo.ConnectionString))
                {
			        using (SQLiteCommand cmd = new SQLiteCommand(sqlstatement, conn)) {
				        conn.Open();
				        cmd.Parameters.AddWithValue("@companyinvoiceid", CompanyInvoiceID);

				        cmd.ExecuteNonQuery();
				        // After clearing, the object's id is Guid.Empty, so Reload afterwards
				        // loads nothing.
				        ClearObject();        
			        }	
			        conn.Close();                
		        }
	        }
	
	        // Deleted is set after ClearObject, which had reset it to false.
	        Deleted = true;
	
	        //Raise the Event that the object changed
	        if (DBInfo.CREventSource != null)
                DBInfo.CREventSource.CompanyInvoice_Changed(deleteEventRowID, deleteEventCompanyID, deleteEventGrowerID, deleteEventInvoiceType, CREventTypeVerb.Destroy);
        }

    }//Class
}
