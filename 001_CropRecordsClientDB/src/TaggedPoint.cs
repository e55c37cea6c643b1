/*
 * Holds a GPS point linked to a parent object through an ID and a type string, and stores it in
 * the SQLite table taggedpoints. Constructing with an ID loads the row through Load and
 * LoadFromDataRow, and a miss resets the object through Clear. Every Save overload goes through
 * SaveObject, which assigns a Guid when needed, checks whether the row exists, and then runs
 * UpdateSaved or InsertNew. Those methods, like Delete, can record a revision first and afterwards
 * raise TaggedPoint_Changed on DBInfo.CREventSource when it is set. Delete is a soft delete that
 * only sets the deleted column to 1.
 */
using System;

namespace CropRecordsClientDB
{
    public class TaggedPoint : BaseRow
    {
//-------------------------------------
// PUBLIC PROPERTIES
//-------------------------------------
        public override Guid RowID()
        {
            // The base row key is the tagged point ID, so it stays Guid.Empty until Load succeeds
            // or SaveObject assigns a new one.
            return TaggedPointID;
        }

        public Guid TaggedPointID { get; set; } = Guid.Empty;

        /// <summary>
        /// The owner is identified by ParentObjectID together with ParentObjectType. Both are
        /// stored and reported in change events, but nothing here checks them.
        /// </summary>
        public Guid ParentObjectID { get; set; } = Guid.Empty;
        public string ParentObjectType { get; set; } = "";

        public string Description { get; set; } = ""; // placed here for identification in app. Otherwise useless.
        public string TaggedPointType { get; set; } = ""; //This will hold whether a high or low tissue sample

        /// <summary>
        /// GPS picture latitude as provided Xamarin or other GPS controls or apis
        /// </summary>
        public double Latitude { get; set; }
        /// <summary>
        /// GPS picture longitude as provided by Xamarin or other GPS controls or apis
        /// </summary>
        public double Longitude { get; set; }

        /// <summary>
        /// The property wraps the private dateCreated field, which LoadFromDataRow and Clear set
        /// directly. The value is stored in the table as ticks.
        /// </summary>
        public DateTime DateCreated { get => dateCreated; set => dateCreated = value; }

        public Guid ContactID { get; set; } = Guid.Empty;
        public string CreatedBy { get; set; } = "";

        public Contact Contact
        {
            get
            {
                // Every read constructs a new Contact from DBInfo and ContactID, so the object
                // returned is never the instance that was assigned.
                return new Contact(DBInfo, ContactID);
            }
            set
            {
                // Assigning null unlinks the contact by setting ContactID to Guid.Empty.
                if (value != null)
                    ContactID = value.ContactID;
                else
                    ContactID = Guid.Empty;
            }
        }

//------------------------------------
// PRIVATE FIELDS
//------------------------------------
        DateTime dateCreated = DateTime.UtcNow;
        private NLog.Logger logger = NLog.LogManager.GetCurrentClassLogger();

//-----------------------------------------
// PUBLIC METHODS
//-----------------------------------------
        //The basic and usual constructor for reading from sqlite 
        public TaggedPoint(DBInfo dbinfo)
        {
            // This constructor does not query the database. It only sets the table and object
            // names and the DBInfo, leaving every field at its default.
            init();
            DBInfo = dbinfo;
        }
        /// <summary>
        /// Loading constructor. If the ID is Guid.Empty or no row matches, the object comes back
        /// cleared with TaggedPointID set to Guid.Empty.
        /// </summary>
        public TaggedPoint(DBInfo dbinfo,Guid taggedPointID)
        {
            init();
            DBInfo = dbinfo;
            // get it 
            Load(taggedPointID);
        }
        private void init()
        {
            // These names identify this row type to the BaseRow base class.
            TableName = "taggedpoints";
            ObjectName = "taggedpoint";
        }

        public bool Reload()
        {
            // Re-reads the row with the current ID. If that ID is Guid.Empty or the row is gone,
            // Load clears the object and returns false.
            return Load(TaggedPointID); // this is the base reload
        }
        public bool Load(Guid TaggedPointIDToLoad)
        {
            bool _Load = false;
            try
            {
                TaggedPointID = TaggedPointIDToLoad;
                // An empty ID skips the query, so _Load stays false and Clear runs below.
                if (TaggedPointIDToLoad != Guid.Empty)
                {
                    string sql = "SELECT * FROM taggedpoints WHERE taggedpointid=@taggedpointid";
                    using (var cnn = new System.Data.SQLite.SQLiteConnection(DBInfo.ConnectionString))
                    {
                        cnn.Open();
                        using (var cmd = new System.Data.SQLite.SQLiteCommand(sql, cnn))
                        {
                            cmd.Parameters.AddWithValue("@taggedpointid", TaggedPointIDToLoad);
                            using (System.Data.DataTable dt = new System.Data.DataTable())
                            {
                                using (System.Data.SQLite.SQLiteDataAdapter sda = new System.Data.SQLite.SQLiteDataAdapter(cmd))
                                {
                                    sda.Fill(dt);
                                    // Only the first returned row is read.
                                    if (dt != null && dt.Rows.Count > 0)
                                    {
                                        var dr = dt.Rows[0];
                                        _Load = LoadFromDataRow(dr);
                                    }
                                }
                            }
                        }
                        cnn.Close();
                    }
                }
                // On a miss the object is reset, including TaggedPointID and ExistsInDatabase, so
                // a later Save inserts the point under a new Guid.
                if (!_Load)
                    Clear();
            }
            catch (Exception ex)
            {
                // An exception is logged and Load returns false without calling Clear, so any
                // fields assigned before the failure keep their values.
                logger.Error(ex.ToString());
            }
            return _Load;
        }

        public bool LoadFromDataRow(System.Data.DataRow dr1)
        {
            // The casts need the exact stored types: Guid columns, REAL latitude and longitude,
            // and integer ticks and deleted read as long. A DBNull or a different type throws, and
            // Load catches and logs the exception.
            TaggedPointID = (Guid)dr1["taggedpointid"];
            ParentObjectID = (Guid)dr1["parentobjectid"];
            ParentObjectType = dr1["parentobjecttype"].ToString();

            Description = dr1["description"].ToString();
            TaggedPointType = dr1["taggedpointtype"].ToString();

            Latitude = (double)dr1["latitude"];
            Longitude = (double)dr1["longitude"];
            // Ticks are read back as UTC, which matches how they are written from dateCreated, so
            // a saved time round-trips exactly.
            dateCreated = new DateTime((long)dr1["datecreatedticks"], DateTimeKind.Utc);

            ContactID = (Guid)dr1["contactid"];
            CreatedBy = dr1["createdby"].ToString();

            // Deleted is stored as an integer, and any nonzero value reads as true.
            long tmlong = (long)dr1["deleted"];
            Deleted = tmlong == 0 ? false : true;

            ExistsInDatabase = true;

            return true;
        }

        /// <summary>
        /// Clear restores the state of a newly constructed object, except that dateCreated becomes
        /// the current UTC time.
        /// </summary>
        void Clear()
        {
            TaggedPointID = Guid.Empty;
            ParentObjectID = Guid.Empty;
            ParentObjectType = "";
            Description = "";
            TaggedPointType= "";
            Latitude = 0.0;
            Longitude = 0.0;
            dateCreated = DateTime.UtcNow;
            ContactID = Guid.Empty;
            CreatedBy = "";
            Deleted = false;
            ExistsInDatabase = false;
        }

        /// <summary>
        /// This overload passes AddRevision false, so no new revision is created, and it reports
        /// Guid.Empty as the source screen.
        /// </summary>
        public bool Save(Revision revision)
        {
            return SaveObject(false,Guid.Empty);
        }
        /// <summary>
        /// Save() and Save(sourceScreen) both create a revision. The sourceScreen value is
        /// forwarded unchanged to the TaggedPoint_Changed event.
        /// </summary>
        public bool Save()
        {
            return SaveObject(true, Guid.Empty);
        }
        public bool Save(Guid sourceScreen)
        {
            return SaveObject(true,sourceScreen);
        }

        private bool SaveObject(bool AddRevision,Guid sourceScreen)
        {
            bool _Saved = false;
            try
            {
                // A new point gets its Guid before the existence check. For example, new
                // TaggedPoint(dbinfo) finds no row on its first Save and goes to InsertNew with
                // that Guid.
                if (TaggedPointID == Guid.Empty) 
                    TaggedPointID = Guid.NewGuid(); // if it does not exist then makenew

                bool TaggedPointExists = false;
                string sql = "Select taggedpointid From taggedpoints WHERE taggedpointid=@taggedpointid";
                using (var cnn = new System.Data.SQLite.SQLiteConnection(DBInfo.ConnectionString))
                {
                    cnn.Open();
                    using (var cmd = new System.Data.SQLite.SQLiteCommand(sql, cnn))
                    {
                        cmd.Parameters.AddWithValue("@taggedpointid", TaggedPointID);
                        using (System.Data.DataTable dt = new System.Data.DataTable())
                        {
                            using (System.Data.SQLite.SQLiteDataAdapter sda = new System.Data.SQLite.SQLiteDataAdapter(cmd))
                            {
                                sda.Fill(dt);
                                // Whether to update or insert depends on the query result and not
                                // on the ExistsInDatabase flag.
                                if (dt != null && dt.Rows.Count > 0)
                                {
                                    TaggedPointExists = true;
                                }
                                if (TaggedPointExists)
                                {
                                    _Saved = UpdateSaved(AddRevision,sourceScreen);
                                }
                                else
                                { 
                                    _Saved = InsertNew(AddRevision,sourceScreen);
                                }
                            }
                        }
                    }
                    cnn.Close();
                }
            }
            catch (Exception ex)
            {
                // Unlike UpdateSaved and InsertNew, which return false on failure, an error at
                // this level is logged and rethrown to the caller.
                logger.Error(ex.ToString());
                _Saved = false;
                throw;
            }
            return _Saved;
        }

        /// <summary>
        /// Any change or delete to the database MUST be accomplished by a database manager
        /// If we want to save without any revision at all we should be using a separate command
        /// there should never be a save with a status of no revision
        /// if AddRevision is false, then we we expect to be intentionally updating the status because we are loading from revision
        /// </summary>
        /// <param name="AddRevision"></param>
        /// <returns></returns>
        bool UpdateSaved(bool AddRevision,Guid sourceScreen)
        {
            bool _Saved = false;
            try
            {
                // The revision is created before the SQL runs, so it already exists even when the
                // write fails and false is returned.
                if (AddRevision)
                    NewRevision();

                // Every column except the key is rewritten from the in-memory values, including
                // datecreatedticks.
                string sql = "UPDATE taggedpoints SET " +
                    "parentobjectid=@parentobjectid," +
                    "parentobjecttype=@parentobjecttype," +
                    "description=@description," +
                    "taggedpointtype=@taggedpointtype," +
                    "latitude=@latitude," +
                    "longitude=@longitude," +
                    "datecreatedticks=@datecreatedticks," +
                    "contactid=@contactid," +
                    "createdby=@createdby," +
                    "deleted=@deleted " +
                    " WHERE taggedpointid=@taggedpointid;";

                using (var cn = new System.Data.SQLite.SQLiteConnection(DBInfo.ConnectionString))
                {
                    cn.Open();
                    using (var cmd = new System.Data.SQLite.SQLiteCommand(sql, cn))
                    {
                        cmd.Parameters.AddWithValue("@parentobjectid", ParentObjectID);
                        cmd.Parameters.AddWithValue("@parentobjecttype", ParentObjectType);
                        cmd.Parameters.AddWithValue("@description", Description);
                        cmd.Parameters.AddWithValue("@taggedpointtype", TaggedPointType);
                        cmd.Parameters.AddWithValue("@latitude", Latitude);
                        cmd.Parameters.AddWithValue("@longitude", Longitude);
                        cmd.Parameters.AddWithValue("@datecreatedticks", dateCreated.Ticks);
                        cmd.Parameters.AddWithValue("@contactid", ContactID);
                        cmd.Parameters.AddWithValue("@createdby", CreatedBy);

                        // The bool is stored as 0 or 1, which is the integer form LoadFromDataRow
                        // reads back.
                        long tmlong = Deleted == false ? 0 : 1;
                        cmd.Parameters.AddWithValue("@deleted", tmlong);

                        cmd.Parameters.AddWithValue("@taggedpointid", TaggedPointID);

                        cmd.ExecuteNonQuery();
                    }
                    cn.Close();
                }
                // ExistsInDatabase is set only after ExecuteNonQuery returns, because an exception
                // jumps past this line.
                ExistsInDatabase = true;

                // The Update event is raised only after the row is written, and only when an event
                // source is attached.
                if (DBInfo.CREventSource != null)
                    DBInfo.CREventSource.TaggedPoint_Changed(TaggedPointID, ParentObjectID, ParentObjectType, sourceScreen, CREventTypeVerb.Update);

                _Saved = true;

            }
            catch (Exception ex)
            {
                // Failures are logged and not rethrown, the method returns false, and no change
                // event is raised.
                logger.Error("TaggedPoint UpdateSaved Failed: " + ex.ToString());
                _Saved = false;
            }
            return _Saved;
        }

        bool InsertNew(bool AddRevision,Guid sourceScreen)
        {
            bool _Saved = false;
            try
            {
                // As in UpdateSaved, the revision is created before the INSERT runs.
                if (AddRevision)
                    NewRevision();

                string sql = "INSERT INTO taggedpoints " +
                    "(taggedpointid," +
                    "parentobjectid," +
                    "parentobjecttype," +
                    "description," +
                    "taggedpointtype," +
                    "latitude," +
                    "longitude," +
                    "datecreatedticks," +
                    "contactid," +
                    "createdby," +
                    "deleted) " +
                    "VALUES " +
                    "(@taggedpointid,@parentobjectid,@parentobjecttype,@description,@taggedpointtype,@latitude,@longitude,@datecreatedticks,@contactid,@createdby,@deleted);";

                using (var cn = new System.Data.SQLite.SQLiteConnection(DBInfo.ConnectionString))
                {
                    cn.Open();
                    using (var cmd = new System.Data.SQLite.SQLiteCommand(sql, cn))
                    {
                        cmd.Parameters.AddWithValue("@taggedpointid", TaggedPointID);
                        cmd.Parameters.AddWithValue("@parentobjectid", ParentObjectID);
                        cmd.Parameters.AddWithValue("@parentobjecttype", ParentObjectType);
                        cmd.Parameters.AddWithValue("@description", Description);
                        cmd.Parameters.AddWithValue("@taggedpointtype", TaggedPointType);
                        cmd.Parameters.AddWithValue("@latitude", Latitude);
                        cmd.Parameters.AddWithValue("@longitude", Longitude);
                        cmd.Parameters.AddWithValue("@datecreatedticks", dateCreated.Ticks);
                        cmd.Parameters.AddWithValue("@contactid", ContactID);
                        cmd.Parameters.AddWithValue("@createdby", CreatedBy);

                        long tmlong = Deleted == false ? 0 : 1;
                        cmd.Parameters.AddWithValue("@deleted", tmlong);

                        cmd.ExecuteNonQuery();
                    }
                    cn.Close();
                }
                ExistsInDatabase = true;
                // The Create event is raised after a successful insert, and only when an event
                // source is attached.
                if (DBInfo.CREventSource!=null)
                    DBInfo.CREventSource.TaggedPoint_Changed(TaggedPointID,ParentObjectID,ParentObjectType, sourceScreen,CREventTypeVerb.Create);

                _Saved = true;

            }
            catch (Exception ex)
            {
                logger.Error("TaggedPoint InsertNew Failed:" + ex.ToString());
                _Saved = false;
            }
            return _Saved;
        }

        /// <summary>
        /// Any change or delete to the database MUST be accomplished by a database manager
        /// If we want to save without any revision at all we should be using a separate command
        /// there should never be a save with a status of no revision
        /// if AddRevision is false, then we we expect to be intentionally updating the status because we are loading from revision
        /// </summary>
        /// <returns></returns>
        public bool Delete()
        {
            return Delete(true, Guid.Empty);
        }

        public bool Delete(Guid sourceScreen)
        {
            return Delete(true, sourceScreen);
        }

        /// <summary>
        /// Soft delete: the row stays in the table with deleted=1, and its other columns are left
        /// unchanged.
        /// </summary>
        public bool Delete(bool AddRevision,Guid sourceScreen)
        {
            bool _Deleted = false;
            try
            {
                if (AddRevision)
                    NewDeletedRevision();

                // The ID and parent are copied here because Clear wipes them below, and the
                // Destroy event still has to name the deleted point.
                Guid objId = TaggedPointID;
                Guid objParentId = ParentObjectID;
                string objParentType = ParentObjectType;
                var _deleteTime = DateTime.Now.ToUniversalTime();
                string sql = "UPDATE taggedpoints SET deleted=1 WHERE taggedpointid=@taggedpointid";

                using (var cn = new System.Data.SQLite.SQLiteConnection(DBInfo.ConnectionString))
                {
                    cn.Open();
                    using (var cmd = new System.Data.SQLite.SQLiteCommand(sql, cn))
                    {
                        cmd.Parameters.AddWithValue("@taggedpointid", TaggedPointID);
                        cmd.ExecuteNonQuery();
                    }
                    cn.Close();
                }
                // After Clear the object holds Guid.Empty as its ID with Deleted true. A later
                // Save would therefore insert a new row under a new Guid.
                Clear();
                Deleted = true;
                _Deleted = true;
                if (DBInfo.CREventSource!=null)
                    DBInfo.CREventSource.TaggedPoint_Changed(objId, objParentId, objParentType, sourceScreen, CREventTypeVerb.Destroy);
            }
            catch (Exception ex)
            {
                // A failure returns false, and no Destroy event is raised.
                logger.Error("TaggedPoint Delete Failed: " + ex.ToString());
                _Deleted = false;
            }
            return _Deleted;
        }
    }
}
