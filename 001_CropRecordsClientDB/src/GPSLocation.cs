/*
 * Represents one stored GPS fix as a row of the gpslocations table and handles loading, saving and
 * soft-deleting it. The property setters replace NaN with 0 before storing a value. Save looks up
 * the id first and then runs an UPDATE or an INSERT; with a revision requested, it calls
 * NewRevision before writing. Each database step opens its own connection inside a lock on the
 * DatabaseLocker type. DateCreated is stored as ticks and read back with Kind Utc.
 */
using System;
using System.Resources;
using CropRecordsClientDB_Standard.Database.SQLiteWrapper;
using System.Data.SQLite;


using System.Data;
using System.Collections.Concurrent;
using NLog;
using System.Net.Http;

namespace CropRecordsClientDB
{
    /// <summary>
    /// TableName, ObjectName, DBInfo, Deleted, ExistsInDatabase, TimingLogger and the revision
    /// helpers come from BaseRow. Field values reach the database only through Save or Delete.
    /// </summary>
    public class GPSLocation : BaseRow
    {
        #region Properties



        #region GPSLocationID
        /// <summary>
        /// Gets or sets the GPS location id.
        /// </summary>
        /// <value>
        /// The GPS location id.
        /// </value>
        public Guid GPSLocationID { get; set; } = Guid.Empty;

        #endregion GPSLocationID

        #region DateCreated

        /// <summary>
        /// Gets or sets the utc date.
        /// </summary>
        /// <value>
        /// The utc date.
        /// </value>
        public DateTime DateCreated { get; set; } = DateTime.UtcNow;

        #endregion DateCreated


        #region Latitude
        /// <summary>
        /// Load, ClearObject and the SQL writes use this field directly, so they bypass the NaN
        /// check in the setter.
        /// </summary>
        private double _Latitude;
        /// <summary>
        /// Gets or sets the latitude.
        /// </summary>
        /// <value>
        /// The latitude.
        /// </value>
        public double Latitude
        {
            get { return _Latitude; }
            // NaN becomes 0; for example, a reported NaN latitude is stored as 0.0. Infinities are
            // not NaN and pass through unchanged.
            set { _Latitude = double.IsNaN(value) == false ? value : 0; }
        }

     

        #endregion Latitude



        #region Longitude
        private double _Longitude;
        /// <summary>
        /// Gets or sets the longitude.
        /// </summary>
        /// <value>
        /// The longitude.
        /// </value>
        public double Longitude
        {
            get { return _Longitude; }
            set { _Longitude = double.IsNaN(value) == false ? value : 0; ; }
        }

      

        #endregion Longitude


        #region Altitude
        private double _Altitude;
        /// <summary>
        /// Gets or sets the Altitude.
        /// </summary>
        /// <value>
        /// The Altitude.
        /// </value>
        public double Altitude
        {
            get { return _Altitude; }
            set { _Altitude = double.IsNaN(value) == false ? value : 0; ; }
        }

      

        #endregion Altitude

        #region Accuracy
        private double _Accuracy;
        /// <summary>
        /// Gets or sets the Accuracy.
        /// </summary>
        /// <value>
        /// The Accuracy.
        /// </value>
        public double Accuracy
        {
            get { return _Accuracy; }
            set { _Accuracy = double.IsNaN(value) == false ? value : 0; ; }
        }

      

        #endregion Accuracy

        #region AltitudeAccuracy
        private double _AltitudeAccuracy;
        /// <summary>
        /// Gets or sets the AltitudeAccuracy.
        /// </summary>
        /// <value>
        /// The AltitudeAccuracy.
        /// </value>
        public double AltitudeAccuracy
        {
            get { return _AltitudeAccuracy; }
            set { _AltitudeAccuracy = double.IsNaN(value) == false ? value : 0; ; }
        }

      

        #endregion AltitudeAccuracy

        #region Heading
        private double _Heading;
        /// <summary>
        /// Gets or sets the heading.
        /// </summary>
        /// <value>
        /// The heading.
        /// </value>
        public double Heading
        {
            get { return _Heading; }
            // As with the other coordinates, NaN turns into 0, and once stored it can't be told
            // apart from a real heading of exactly 0.
            set { _Heading = double.IsNaN(value) == false ? value : 0; ; }
        }

        #endregion Heading


        #endregion Properties

        /// <summary>
        /// Latitude comes first, then longitude, each with six decimals. For example, 51.5 and
        /// -0.12 give "51.500000,-0.120000". string.Format uses the current culture's decimal
        /// separator.
        /// </summary>
        public string ToShortText()
        {
            return string.Format("{0:0.000000},{1:0.000000}", _Latitude, _Longitude);

        }
        /// <summary>
        /// Sets the table and object names BaseRow relies on; both constructors call this first.
        /// </summary>
        private void init()
        {
            TableName = "gpslocations";
            ObjectName = "gpslocation";
        }

        #region InitObject
        /// <summary>
        /// Use this to create a new GPS location.
        /// </summary>

        public GPSLocation(DBInfo dbinfo)
        {
            init();
            this.DBInfo = dbinfo;

        }

        /// <summary>
        /// Loads at once. If the id is empty or not found, the fields are cleared but the requested
        /// id is kept, so a later Save inserts a row under that id; with an empty id, Save
        /// generates a new one.
        /// </summary>
        public GPSLocation(DBInfo dbinfo, Guid GPSLocationID)
        {
            init();
            this.DBInfo = dbinfo;
            Load(GPSLocationID);
        }


        /// <summary>
        /// Loads the GPS location from the local database.
        /// </summary>
        /// <param name="GPSLocationIDToLoad">The gpslocationid.  If Empty returns false.</param>
        /// <returns></returns>
        public bool Load(Guid GPSLocationIDToLoad)
        {
            // The id is set before the query so that it survives both success and failure.
            GPSLocationID = GPSLocationIDToLoad;

            bool success = false;

            // An empty id skips the database entirely and goes straight to clearing.
            if (GPSLocationIDToLoad != System.Guid.Empty)
            {
                lock (typeof(DatabaseLocker))
                {
                    String CommandString = "SELECT * FROM gpslocations WHERE gpslocationid=@gpslocationid";
                    using (SQLiteConnection conn = new SQLiteConnection(this.DBInfo.ConnectionString))
                    {

                        conn.Open();

                        using (SQLiteCommand Command = new SQLiteCommand(CommandString, conn))
                        {
                            Command.Parameters.AddWithValue("@gpslocationid", GPSLocationIDToLoad);

                            // The adapter receives BaseRow's TimingLogger, whereas FileInstances
                            // passes null in the same position.
                            using (SRSQLiteDataAdapter adap = new SRSQLiteDataAdapter(Command, TimingLogger))
                            {
                                DataTable Tab = new DataTable();
                                adap.Fill(Tab);

                                // Only the first row is read; the primary key allows at most one.
                                if (Tab != null && Tab.Rows.Count > 0)
                                {
                                    DataRow r = Tab.Rows[0];
                                    // Each column is cast directly, so a NULL or non-REAL value
                                    // throws InvalidCastException out of Load instead of returning
                                    // false.
                                    _Latitude = (double)r["latitude"];
                                    // The datecreated ticks are read back with Kind Utc, matching
                                    // the UTC DateCreated that new objects start with.
                                    DateCreated = new DateTime((long)r["datecreated"], DateTimeKind.Utc);
                                    _Longitude = (double)r["longitude"];
                                    _Altitude = (double)r["altitude"];
                                    _Accuracy = (double)r["accuracy"];
                                    _AltitudeAccuracy = (double)r["altitudeaccuracy"];
                                    _Heading = (double)r["heading"];

                                    // INTEGER columns come back as long, and any nonzero value
                                    // counts as deleted.
                                    long lDeleted = (long)r["deleted"];
                                    Deleted = lDeleted != 0;
                                    success = true;
                                    ExistsInDatabase = true;
                                }
                            }
                        }
                        conn.Close();
                    }
                }

            }

            // ClearObject also empties the id, so the requested id is restored after clearing.
            if (!success)
            {
                ClearObject();
                GPSLocationID = GPSLocationIDToLoad;
            }

            return success;
        }

        /// <summary>
        /// Puts every field back into the new-object state, with DateCreated set to the current UTC
        /// time. ExistsInDatabase is left as it was.
        /// </summary>
        private void ClearObject()
        {
            this.GPSLocationID = System.Guid.Empty;
            _Latitude = 0;
            DateCreated = DateTime.UtcNow;
            _Longitude = 0;
            _Altitude = 0;
            _Accuracy = 0;
            _AltitudeAccuracy = 0;
            _Heading = 0;
            Deleted = false;
        }

        #endregion InitObject


        #region SaveObject...
        /// <summary>
        /// Returns GPSLocationID, which stays Empty until Load or Save assigns one.
        /// </summary>
        public override Guid RowID()
        {
            return GPSLocationID;
        }



        /// <summary>
        /// Saves the GPS location to the local database without adding a new revision.
        /// If the GPS location does not exist, it creates a new one.
        /// </summary>
        public void Save(Revision revision)
        {
            SaveObject(false);
        }

        /// <summary>
        /// Saves the GPS location to the local database. If the GPS location does not exist, it creates a new one,
        /// and adds a new revision.
        /// </summary>
        public void Save()
        {
            SaveObject(true);
        }

        private void SaveObject(bool AddRevision)
        {
            // A new object gets its id on its first save, and that id stays fixed for later saves.
            if (GPSLocationID == Guid.Empty)
            {
                GPSLocationID = Guid.NewGuid();
            }

            bool exists = false;

            lock (typeof(DatabaseLocker))
            {
                // The existence check decides between UPDATE and INSERT; an INSERT on an existing
                // id would break the primary key.
                string CommandString = "Select gpslocationid From gpslocations WHERE gpslocationid=@gpslocationid";

                using (SQLiteConnection conn = new SQLiteConnection(this.DBInfo.ConnectionString))
                using (SQLiteCommand sqlite_cmd = new SQLiteCommand(CommandString, conn))
                {

                    conn.Open();
                    sqlite_cmd.Parameters.AddWithValue("@gpslocationid", GPSLocationID);

                    using (SRSQLiteDataAdapter adap = new SRSQLiteDataAdapter(sqlite_cmd, TimingLogger))
                    {
                        DataTable Tab = new DataTable();
                        adap.Fill(Tab);

                        if (Tab != null && Tab.Rows.Count > 0)
                        {
                            exists = true;
                        }
                    }
                    conn.Close();
                }
            }


            if (exists)
            {
                // Update...
                UpdateSaved(AddRevision);
            }
            else
            {
                //Insert...
                InsertNew(AddRevision);
            }
        }
        /// <summary>
        /// NewRevision, when requested, runs before the UPDATE. Every column is overwritten,
        /// including datecreated and deleted, so the stored flag always matches the object's
        /// Deleted value.
        /// </summary>
        private void UpdateSaved(bool AddRevision)
        {
            if (AddRevision)
            {
                NewRevision();
            }


            lock (typeof(DatabaseLocker))
            {
                string CommandString = "UPDATE gpslocations SET latitude=@latitude,datecreated=@datecreated,longitude=@longitude,altitude=@altitude,accuracy=@accuracy,altitudeaccuracy=@altitudeaccuracy,heading=@heading,deleted=@deleted " +
                    " WHERE gpslocationid=@gpslocationid;";

            

                using (SQLiteConnection conn = new SQLiteConnection(this.DBInfo.ConnectionString))
                using (SQLiteCommand sqlite_cmd = new SQLiteCommand(CommandString, conn))
                {

                    conn.Open();

                    sqlite_cmd.Parameters.AddWithValue("@latitude", _Latitude);
                    // Stored as raw ticks; DateTime.MinValue would store 0, the same as the column
                    // default.
                    sqlite_cmd.Parameters.AddWithValue("@datecreated", DateCreated.Ticks);
                    sqlite_cmd.Parameters.AddWithValue("@longitude", _Longitude);
                    sqlite_cmd.Parameters.AddWithValue("@altitude", _Altitude);
                    sqlite_cmd.Parameters.AddWithValue("@accuracy", _Accuracy);
                    sqlite_cmd.Parameters.AddWithValue("@altitudeaccuracy", _AltitudeAccuracy);
                    sqlite_cmd.Parameters.AddWithValue("@heading", _Heading);

                    sqlite_cmd.Parameters.AddWithValue("@gpslocationid", GPSLocationID);
                    // Written as 1 or 0 to fit the INTEGER flag column, which Load reads back as
                    // long.
                    long lDeleted = Deleted ? 1 : 0;
                    sqlite_cmd.Parameters.AddWithValue("@deleted", lDeleted);    
                    sqlite_cmd.ExecuteNonQuery();
                    
                    conn.Close();
                }

                // Set only after ExecuteNonQuery returns, so an exception from the write leaves
                // the flag unchanged.
                this.ExistsInDatabase = true;
            }

        }
        /// <summary>
        /// Every column is listed explicitly, so the table defaults never apply to rows inserted
        /// here.
        /// </summary>
        private void InsertNew(bool AddRevision)
        {
            if (AddRevision)
            {
                NewRevision();
            }

            lock (typeof(DatabaseLocker))
            {
                string CommandString = "INSERT INTO gpslocations (gpslocationid,deleted,latitude,datecreated,longitude,altitude,accuracy,altitudeaccuracy,heading) VALUES (@gpslocationid,@deleted,@latitude,@datecreated,@longitude,@altitude,@accuracy,@altitudeaccuracy,@heading);";



                using (SQLiteConnection conn = new SQLiteConnection(this.DBInfo.ConnectionString))
                using (SQLiteCommand sqlite_cmd = new SQLiteCommand(CommandString, conn))
                {

                    conn.Open();

                    sqlite_cmd.Parameters.AddWithValue("@latitude", _Latitude);
                    sqlite_cmd.Parameters.AddWithValue("@datecreated", DateCreated.Ticks);
                    sqlite_cmd.Parameters.AddWithValue("@longitude", _Longitude);
                    sqlite_cmd.Parameters.AddWithValue("@altitude", _Altitude);
                    sqlite_cmd.Parameters.AddWithValue("@accuracy", _Accuracy);
                    sqlite_cmd.Parameters.AddWithValue("@altitudeaccuracy", _AltitudeAccuracy);
                    sqlite_cmd.Parameters.AddWithValue("@heading", _Heading);
                    sqlite_cmd.Parameters.AddWithValue("@gpslocationid", GPSLocationID);


                    long lDeleted = Deleted ? 1 : 0;
                    sqlite_cmd.Parameters.AddWithValue("@deleted", lDeleted);  
                    sqlite_cmd.ExecuteNonQuery();
                    

                    conn.Close();
                }

                this.ExistsInDatabase = true;
            }
        }
        /// <summary>
        /// Removes the GPS location from the system
        /// by marking the record as deleted.
        /// </summary>
        public void Delete()
        {
            // This form always records a deleted revision.
            Delete(true);
        }

        /// <summary>
        /// Removes the GPS location from the system
        /// by marking the record as deleted.
        /// </summary>
        public void Delete(bool AddRevision)
        {
            // With AddRevision, NewDeletedRevision runs before the row's flag changes.
            if (AddRevision)
            {
                NewDeletedRevision();
            }

            lock (typeof(DatabaseLocker))
            {

                // A soft delete: the row stays and only its flag changes, so a later Load still
                // finds it and reports Deleted true.
                string CommandString = "Update gpslocations set deleted = 1 WHERE gpslocationid=@gpslocationid";

                using (SQLiteConnection conn = new SQLiteConnection(this.DBInfo.ConnectionString))
                using (SQLiteCommand sqlite_cmd = new SQLiteCommand(CommandString, conn))
                {

                    conn.Open();
                    sqlite_cmd.Parameters.AddWithValue("@gpslocationid", GPSLocationID);
                    sqlite_cmd.ExecuteNonQuery();
                    // ClearObject sets the id to Empty and Deleted to false after the update has
                    // run, and the assignment after the lock sets Deleted back to true. A Save
                    // after Delete would therefore insert a new row under a fresh id with
                    // deleted=1.
                    ClearObject();
                    conn.Close();
                }
            }

            this.Deleted = true;

        }
        #endregion SaveObject...
    }
}
