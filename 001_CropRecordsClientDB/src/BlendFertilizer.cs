/*
 * Maps one row of the blendfertilizers SQLite table onto an object: the constructors can load a
 * row by Guid, the properties hold its nutrient analysis, availability percentages and flags, and
 * Save or Delete write it back. Each query here opens its own connection inside a lock on the
 * DatabaseLocker type, so queries from any instance in the process run one at a time. SaveObject
 * first checks whether the id already has a row and then hands off to UpdateSaved or InsertNew.
 * Both of those can start a revision and then raise a change event through DBInfo.CREventSource
 * when one is set. Delete is a soft delete: it flags the row and then clears the instance.
 */
using CropRecordsClientDB_Standard.Database.SQLiteWrapper;
using CropRecordsPCL;
using CropRecordsPCL.Models;
using NLog;
using System;
using System.Collections.Generic;
using System.Data.SQLite;
using System.Linq;
using System.Runtime.CompilerServices;

namespace CropRecordsClientDB
{
    /// <summary>
    /// DBInfo, TableName, ObjectName, Deleted, ExistsInDatabase and TimingLogger are assigned or
    /// read here but come from BaseRow, so the connection string and row state live in the base
    /// type.
    /// </summary>
    public class BlendFertilizer : BaseRow, IBlendFertilizer, IBlendFertilizerProperties
    {
        //logging
#pragma warning disable CS0414 // The field 'BlendFertilizer.logger' is assigned but its value is never used
        private Logger logger = LogManager.GetCurrentClassLogger();
        //

        #region Public Properties

        //these apply generally through the app
        public Guid BlendFertilizerID { get; set; } = Guid.Empty;
        /// <summary>
        /// Links this row to its parent blend; Guid.Empty means no blend, which is what the Blend
        /// setter stores when given null.
        /// </summary>
        public Guid BlendID { get; set; } = Guid.Empty;
        public string FertilizerName { get; set; } = "";
        public string Description { get; set; } = "";

        /// <summary>
        /// The share of the blend plus each analysis value below is stored as a double in a column
        /// with the same name in lower case, and Load casts each one straight back to double.
        /// </summary>
        public double BlendPercent { get; set; }
        public double N { get; set; }
        public double P { get; set; }
        public double K { get; set; }
        public double S { get; set; }
        public double Ca { get; set; }
        public double Mg { get; set; }
        public double Zn { get; set; }
        public double Cu { get; set; }
        public double B { get; set; }
        public double Mn { get; set; }
        public double Fe { get; set; }
        public double CCE { get; set; }
        public double OrganicCarbon { get; set; }

        /// <summary>
        /// One availability figure per analysis value above, saved to the matching
        /// "…percentavailable" column, so a new nutrient needs a property here, a column in both
        /// SQL strings, a parameter, a Load line and a ClearObject line.
        /// </summary>
        public double N_PercentAvailable { get; set; }
        public double P_PercentAvailable { get; set; }
        public double K_PercentAvailable { get; set; }
        public double S_PercentAvailable { get; set; }
        public double Ca_PercentAvailable { get; set; }
        public double Mg_PercentAvailable { get; set; }
        public double Zn_PercentAvailable { get; set; }
        public double Cu_PercentAvailable { get; set; }
        public double B_PercentAvailable { get; set; }
        public double Mn_PercentAvailable { get; set; }
        public double Fe_PercentAvailable { get; set; }
        public double CCE_PercentAvailable { get; set; }
        public double OrganicCarbon_PercentAvailable { get; set; }

        /// <summary>
        /// Written to the gallonsuspertonne column and reset to 0.0 by ClearObject like the other
        /// doubles.
        /// </summary>
        public double GallonsUSPerTonne { get; set; }

        /// <summary>
        /// Stored in the database as an integer, 1 for true and 0 for false, and read back as
        /// "non-zero means true".
        /// </summary>
        public bool Liquid { get; set; }
        /// <summary>
        /// Plain text columns; Load uses ToString so a stored value always comes back as a string.
        /// </summary>
        public string ColDescLine1 { get; set; } = "";
        public string ColDescLine2 { get; set; } = "";
        public string DefaultUnits { get; set; } = "";

        //used by the import routines to match products
        public string VRShortName { get; set; } = "";

        public string Packaging { get; set; } = "";

        /// <summary>
        /// Only BlendID is stored; the Blend object is not kept on this instance.
        /// </summary>
        public Blend Blend
        {
            get
            {
                // Each read builds a new Blend from the current DBInfo and BlendID, so two reads
                // return two separate instances.
                return new Blend(DBInfo, BlendID);
            }
            set
            {
                // A null assignment detaches the row from its blend by storing Guid.Empty rather
                // than throwing.
                if (value != null)
                {
                    BlendID = value.BlendID;
                }
                else
                {
                    BlendID = Guid.Empty;
                }
            }
        }
        /// <summary>
        /// Saved as 0 or 1 in the obsolete column, separate from the soft-delete flag.
        /// </summary>
        public bool Obsolete { get; set; }
        #endregion

        /// <summary>
        /// Re-reads the row for the current id; if the row is gone, every field is cleared but
        /// BlendFertilizerID is kept.
        /// </summary>
        public bool Reload()
        {
            return Load(BlendFertilizerID);
        }

        #region Constructors
        /// <summary>
        /// Creates an empty, unsaved instance without touching the database; init must run before
        /// DBInfo is set so the names are in place.
        /// </summary>
        public BlendFertilizer(DBInfo dbinfo)
        {
            init();
            DBInfo = dbinfo;
        }

        /// <summary>
        /// The bool from Load is dropped, so callers check ExistsInDatabase to learn whether the
        /// row was found.
        /// </summary>
        public BlendFertilizer(DBInfo dbinfo, Guid BlendFertilizerID)
        {
            init();
            DBInfo = dbinfo;
            Load(BlendFertilizerID);
        }

        /// <summary>
        /// The SQL in this class names the blendfertilizers table directly, so changing TableName
        /// here does not redirect these queries.
        /// </summary>
        private void init()
        {
            TableName = "blendfertilizers";
            ObjectName = "blendfertilizer";
        }
        #endregion
        #region Load Methods
        /// <summary>
        /// Returns true only when a row with that id was read; an empty id skips the query and goes
        /// straight to the clearing path.
        /// </summary>
        private bool Load(Guid blendFertilizerID)
        {
            bool retval = false;
            if (blendFertilizerID != Guid.Empty)
            {
                string query = "SELECT * FROM blendfertilizers WHERE blendfertilizerid=@blendfertilizerid";
                // Locking on the type object serializes this read with every other block in the
                // process that locks the same type.
                lock (typeof(DatabaseLocker))
                {
                    using (SQLiteConnection con = new SQLiteConnection(DBInfo.ConnectionString))
                    {
                        con.Open();
                        using (SQLiteCommand com = new SQLiteCommand(query, con))
                        {
                            com.Parameters.AddWithValue("blendfertilizerid", blendFertilizerID);

                            using (SRSQLiteDataAdapter adapter = new SRSQLiteDataAdapter(com, TimingLogger))
                            {
                                System.Data.DataTable table = new System.Data.DataTable();
                                // The adapter fills a fresh DataTable, so an id with no row gives
                                // zero rows rather than an exception.
                                adapter.Fill(table);

                                //populate this data in this instance
                                if (table != null && table.Rows.Count > 0)
                                {
                                    // Only the first row is read; the query filters on the id, so
                                    // at most one row is expected.
                                    System.Data.DataRow a = table.Rows[0];

                                    // Keeps the id that was asked for instead of reading it back
                                    // from the row.
                                    this.BlendFertilizerID = blendFertilizerID;
                                    // Each cast below unboxes the stored value directly, so a NULL
                                    // or differently typed column value throws instead of loading
                                    // as a default.
                                    BlendID = (Guid)a["blendid"];
                                    FertilizerName = a["fertilizer"].ToString();
                                    Description = a["description"].ToString();

                                    BlendPercent = (double)a["blendpercent"];
                                    N = (double)a["n"];
                                    P = (double)a["p"];
                                    K = (double)a["k"];
                                    S = (double)a["s"];
                                    Cu = (double)a["cu"];
                                    B = (double)a["b"];
                                    Zn = (double)a["zn"];
                                    Mn = (double)a["mn"];
                                    Fe = (double)a["fe"];
                                    Mg = (double)a["mg"];
                                    Ca = (double)a["ca"];
                                    CCE = (double)a["cce"];
                                    OrganicCarbon = (double)a["organiccarbon"];
                                    N_PercentAvailable = (double)a["npercentavailable"];
                                    P_PercentAvailable = (double)a["ppercentavailable"];
                                    K_PercentAvailable = (double)a["kpercentavailable"];
                                    S_PercentAvailable = (double)a["spercentavailable"];
                                    Cu_PercentAvailable = (double)a["cupercentavailable"];
                                    B_PercentAvailable = (double)a["bpercentavailable"];
                                    Zn_PercentAvailable = (double)a["znpercentavailable"];
                                    Mn_PercentAvailable = (double)a["mnpercentavailable"];
                                    Fe_PercentAvailable = (double)a["fepercentavailable"];
                                    Mg_PercentAvailable = (double)a["mgpercentavailable"];
                                    Ca_PercentAvailable = (double)a["capercentavailable"];
                                    CCE_PercentAvailable = (double)a["ccepercentavailable"];
                                    OrganicCarbon_PercentAvailable = (double)a["organiccarbonpercentavailable"];
                                    GallonsUSPerTonne = (double)a["gallonsuspertonne"];
                                    // Flag columns come back as long; any non-zero value loads as
                                    // true.
                                    Obsolete = ((long)a["obsolete"]) != 0;
                                    Deleted = ((long)a["deleted"]) != 0;
                                    Liquid = ((long)a["liquid"]) != 0;
                                    ColDescLine1 = a["coldescline1"].ToString();
                                    ColDescLine2 = a["coldescline2"].ToString();
                                    DefaultUnits = a["defaultunits"].ToString();
                                    VRShortName = a["vrshortname"].ToString();
                                    Packaging = a["packaging"].ToString();

                                    // Marks the instance as backed by a stored row.
                                    ExistsInDatabase = true;
                                    retval = true;
                                }
                            }
                        }
                        con.Close();
                    }
                }
            }

            // On a miss the fields are reset but the requested id is put back: Load(X) with no row
            // leaves ID X and defaults, and a later Save finds no row for X and inserts one with
            // id X.
            if (!retval)
            {
                ClearObject();
                this.BlendFertilizerID = blendFertilizerID;
            }

            return retval;
        }

        /// <summary>
        /// Resets every property to its default, including the id and ExistsInDatabase, so the
        /// instance looks unsaved afterward.
        /// </summary>
        private void ClearObject()
        {
            BlendFertilizerID = Guid.Empty;
            BlendID = Guid.Empty;
            FertilizerName = "";
            Description = "";
            BlendPercent = 0.0;
            N = 0.0;
            P = 0.0;
            K = 0.0;
            S = 0.0;
            Ca = 0.0;
            Mg = 0.0;
            Zn = 0.0;
            Cu = 0.0;
            B = 0.0;
            Mn = 0.0;
            Fe = 0.0;
            CCE = 0.0;
            OrganicCarbon = 0.0;
            N_PercentAvailable = 0.0;
            P_PercentAvailable = 0.0;
            K_PercentAvailable = 0.0;
            S_PercentAvailable = 0.0;
            Ca_PercentAvailable = 0.0;
            Mg_PercentAvailable = 0.0;
            Zn_PercentAvailable = 0.0;
            Cu_PercentAvailable = 0.0;
            B_PercentAvailable = 0.0;
            Mn_PercentAvailable = 0.0;
            Fe_PercentAvailable = 0.0;
            CCE_PercentAvailable = 0.0;
            OrganicCarbon_PercentAvailable = 0.0;
            GallonsUSPerTonne = 0.0;
            Obsolete = false;
            Deleted = false;
            Liquid = false;
            ColDescLine1 = "";
            ColDescLine2 = "";
            DefaultUnits = "";
            VRShortName = "";
            Packaging = "";
            ExistsInDatabase = false;
        }

        /// <summary>
        /// Always saves with a new revision and always returns true; failures surface only as
        /// exceptions.
        /// </summary>
        public bool Save()
        {
            SaveObject(true);
            return true;
        }

        /// <summary>
        /// Writes the row without starting a new revision; the rev argument is not read.
        /// </summary>
        public void Save(Revision rev)
        {
            SaveObject(false);
        }

        #endregion Load Methods

        #region Save Methods
        /// <summary>
        /// Saves an object to the database
        /// </summary>
        public void SaveObject(bool AddRevision)
        {
            //insert new guid if we are saving a record that has never been saved before
            if (BlendFertilizerID == Guid.Empty)
            {
                // Giving the id before the existence check means a fresh object always takes the
                // insert path.
                BlendFertilizerID = Guid.NewGuid();
            }

            // Set only when the lookup below returns at least one row.
            bool exists = false;
            lock (typeof(DatabaseLocker))
            {
                // Only the id column is selected because the check needs nothing but whether a row
                // exists.
                string search = $"SELECT blendfertilizerid FROM blendfertilizers WHERE blendfertilizerid=@blendfertilizerid";

                using (SQLiteConnection con = new SQLiteConnection(DBInfo.ConnectionString))
                {
                    using (SQLiteCommand cmd = new SQLiteCommand(search, con))
                    {
                        //determine if the row already exists in the db
                        //then either insert or update accordingly
                        con.Open();
                        cmd.Parameters.AddWithValue("@blendfertilizerid", BlendFertilizerID);
                        using (SRSQLiteDataAdapter sda = new SRSQLiteDataAdapter(cmd, TimingLogger))
                        {
                            System.Data.DataTable table = new System.Data.DataTable();
                            sda.Fill(table);
                            if (table != null && table.Rows.Count > 0)
                            {
                                exists = true;
                            }
                        }
                        con.Close();
                    }
                }
            }

            // The lock is released after the check, and UpdateSaved or InsertNew takes it again
            // for the write itself.
            if (exists == true)
            {
                UpdateSaved(AddRevision);
            }
            else
            {
                InsertNew(AddRevision);
            }
        }

        /// <summary>
        /// Updates an existing save in the database
        /// </summary>
        private void UpdateSaved(bool AddRevision)
        {
            // The revision is created before the lock is taken and before the row is written.
            if (AddRevision)
            {
                NewRevision();
            }
            lock (typeof(DatabaseLocker))
            {
                // Every column is overwritten from the current property values, so fields not
                // loaded beforehand are written as their defaults.
                string update = "UPDATE blendfertilizers SET blendid=@blendid,fertilizer=@fertilizer,description=@description,blendpercent=@blendpercent,n=@n,p=@p,k=@k,s=@s,cu=@cu,b=@b,zn=@zn,mn=@mn,fe=@fe,mg=@mg,ca=@ca,cce=@cce,organiccarbon=@organiccarbon,npercentavailable=@npercentavailable,ppercentavailable=@ppercentavailable,kpercentavailable=@kpercentavailable,spercentavailable=@spercentavailable,cupercentavailable=@cupercentavailable,bpercentavailable=@bpercentavailable,znpercentavailable=@znpercentavailable,mnpercentavailable=@mnpercentavailable,fepercentavailable=@fepercentavailable,mgpercentavailable=@mgpercentavailable,capercentavailable=@capercentavailable,ccepercentavailable=@ccepercentavailable,organiccarbonpercentavailable=@organiccarbonpercentavailable,gallonsuspertonne=@gallonsuspertonne,liquid=@liquid,coldescline1=@coldescline1,coldescline2=@coldescline2,defaultunits=@defaultunits,vrshortname=@vrshortname,packaging=@packaging,obsolete=@obsolete,deleted=@deleted WHERE blendfertilizerid=@blendfertilizerid;";

                using (SQLiteConnection con = new SQLiteConnection(DBInfo.ConnectionString))
                {
                    con.Open();
                    using (SRSQLiteCommand com = new SRSQLiteCommand(update, con, TimingLogger))
                    {
                        com.Parameters.AddWithValue("@blendid", BlendID);
                        com.Parameters.AddWithValue("@fertilizer", FertilizerName);
                        com.Parameters.AddWithValue("@description", Description);
                        com.Parameters.AddWithValue("@blendpercent", BlendPercent);
                        com.Parameters.AddWithValue("@n", N);
                        com.Parameters.AddWithValue("@p", P);
                        com.Parameters.AddWithValue("@k", K);
                        com.Parameters.AddWithValue("@s", S);
                        com.Parameters.AddWithValue("@cu", Cu);
                        com.Parameters.AddWithValue("@b", B);
                        com.Parameters.AddWithValue("@zn", Zn);
                        com.Parameters.AddWithValue("@mn", Mn);
                        com.Parameters.AddWithValue("@fe", Fe);
                        com.Parameters.AddWithValue("@mg", Mg);
                        com.Parameters.AddWithValue("@ca", Ca);
                        com.Parameters.AddWithValue("@cce", CCE);
                        com.Parameters.AddWithValue("@organiccarbon", OrganicCarbon);
                        com.Parameters.AddWithValue("@npercentavailable", N_PercentAvailable);
                        com.Parameters.AddWithValue("@ppercentavailable", P_PercentAvailable);
                        com.Parameters.AddWithValue("@kpercentavailable", K_PercentAvailable);
                        com.Parameters.AddWithValue("@spercentavailable", S_PercentAvailable);
                        com.Parameters.AddWithValue("@cupercentavailable", Cu_PercentAvailable);
                        com.Parameters.AddWithValue("@bpercentavailable", B_PercentAvailable);
                        com.Parameters.AddWithValue("@znpercentavailable", Zn_PercentAvailable);
                        com.Parameters.AddWithValue("@mnpercentavailable", Mn_PercentAvailable);
                        com.Parameters.AddWithValue("@fepercentavailable", Fe_PercentAvailable);
                        com.Parameters.AddWithValue("@mgpercentavailable", Mg_PercentAvailable);
                        com.Parameters.AddWithValue("@capercentavailable", Ca_PercentAvailable);
                        com.Parameters.AddWithValue("@ccepercentavailable", CCE_PercentAvailable);
                        com.Parameters.AddWithValue("@organiccarbonpercentavailable", OrganicCarbon_PercentAvailable);
                        com.Parameters.AddWithValue("@gallonsuspertonne", GallonsUSPerTonne);
                        // The bool flags are turned into 0 or 1 longs to match the integer columns
                        // that Load reads back as long.
                        long t = 0;
                        if (Liquid == true)
                        {
                            t = 1;
                        }
                        com.Parameters.AddWithValue("@liquid", t);
                        com.Parameters.AddWithValue("@coldescline1", ColDescLine1);
                        com.Parameters.AddWithValue("@coldescline2", ColDescLine2);
                        com.Parameters.AddWithValue("@defaultunits", DefaultUnits);
                        com.Parameters.AddWithValue("@vrshortname", VRShortName);
                        com.Parameters.AddWithValue("@packaging", Packaging);
                        long x = 0;
                        if (Obsolete == true)
                        {
                            x = 1;
                        }
                        com.Parameters.AddWithValue("@obsolete", x);
                        long y = 0;
                        if (Deleted == true)
                        {
                            y = 1;
                        }
                        com.Parameters.AddWithValue("@deleted", y);
                        // The id goes only into the WHERE clause; an id with no row updates
                        // nothing and throws no error.
                        com.Parameters.AddWithValue("@blendfertilizerid", BlendFertilizerID);
                        com.ExecuteNonQuery();
                    }
                    con.Close();
                }
                // Set after the write so the flag reflects a completed save.
                ExistsInDatabase = true;
                // The change notification fires only when an event source is configured, and it
                // carries both the row id and the blend id.
                if (DBInfo.CREventSource != null)
                {
                    DBInfo.CREventSource.BlendFertilizer_Changed(BlendFertilizerID, BlendID, CREventTypeVerb.Create);
                }
            }
        }

        /// <summary>
        /// Mirrors UpdateSaved, but supplies the id as a value so the new row keeps the Guid chosen
        /// in SaveObject.
        /// </summary>
        private void InsertNew(bool AddRevision)
        {
            if (AddRevision)
            {
                NewRevision();
            }
            lock (typeof(DatabaseLocker))
            {
                //REMEMBER - When adding new values to this list - potentially automatically updates all rows!  If the value I'm adding is required - have to remember to use save on the new row!!!
                string insert = "INSERT INTO blendfertilizers(blendfertilizerid,blendid,fertilizer,description,blendpercent,n,p,k,s,cu,b,zn,mn,fe,mg,ca,cce,organiccarbon,npercentavailable,ppercentavailable,kpercentavailable,spercentavailable,cupercentavailable,bpercentavailable,znpercentavailable,mnpercentavailable,fepercentavailable,mgpercentavailable,capercentavailable,ccepercentavailable,organiccarbonpercentavailable,gallonsuspertonne,liquid,coldescline1,coldescline2,defaultunits,vrshortname,packaging,obsolete,deleted) VALUES (@blendfertilizerid,@blendid,@fertilizer,@description,@blendpercent,@n,@p,@k,@s,@cu,@b,@zn,@mn,@fe,@mg,@ca,@cce,@organiccarbon,@npercentavailable,@ppercentavailable,@kpercentavailable,@spercentavailable,@cupercentavailable,@bpercentavailable,@znpercentavailable,@mnpercentavailable,@fepercentavailable,@mgpercentavailable,@capercentavailable,@ccepercentavailable,@organiccarbonpercentavailable,@gallonsuspertonne,@liquid,@coldescline1,@coldescline2,@defaultunits,@vrshortname,@packaging,@obsolete,@deleted);";

                // The insert uses its own connection inside the lock, separate from the one used
                // for the existence check.
                using (SQLiteConnection con = new SQLiteConnection(DBInfo.ConnectionString))
                {
                    con.Open();
                    using (SQLiteCommand com = new SQLiteCommand(insert, con))
                    {
                        com.Parameters.AddWithValue("blendfertilizerid", BlendFertilizerID);
                        com.Parameters.AddWithValue("@blendid", BlendID);
                        com.Parameters.AddWithValue("@fertilizer", FertilizerName);
                        com.Parameters.AddWithValue("@description", Description);
                        com.Parameters.AddWithValue("@blendpercent", BlendPercent);
                        com.Parameters.AddWithValue("@n", N);
                        com.Parameters.AddWithValue("@p", P);
                        com.Parameters.AddWithValue("@k", K);
                        com.Parameters.AddWithValue("@s", S);
                        com.Parameters.AddWithValue("@cu", Cu);
                        com.Parameters.AddWithValue("@b", B);
                        com.Parameters.AddWithValue("@zn", Zn);
                        com.Parameters.AddWithValue("@mn", Mn);
                        com.Parameters.AddWithValue("@fe", Fe);
                        com.Parameters.AddWithValue("@mg", Mg);
                        com.Parameters.AddWithValue("@ca", Ca);
                        com.Parameters.AddWithValue("@cce", CCE);
                        com.Parameters.AddWithValue("@organiccarbon", OrganicCarbon);
                        com.Parameters.AddWithValue("@npercentavailable", N_PercentAvailable);
                        com.Parameters.AddWithValue("@ppercentavailable", P_PercentAvailable);
                        com.Parameters.AddWithValue("@kpercentavailable", K_PercentAvailable);
                        com.Parameters.AddWithValue("@spercentavailable", S_PercentAvailable);
                        com.Parameters.AddWithValue("@cupercentavailable", Cu_PercentAvailable);
                        com.Parameters.AddWithValue("@bpercentavailable", B_PercentAvailable);
                        com.Parameters.AddWithValue("@znpercentavailable", Zn_PercentAvailable);
                        com.Parameters.AddWithValue("@mnpercentavailable", Mn_PercentAvailable);
                        com.Parameters.AddWithValue("@fepercentavailable", Fe_PercentAvailable);
                        com.Parameters.AddWithValue("@mgpercentavailable", Mg_PercentAvailable);
                        com.Parameters.AddWithValue("@capercentavailable", Ca_PercentAvailable);
                        com.Parameters.AddWithValue("@ccepercentavailable", CCE_PercentAvailable);
                        com.Parameters.AddWithValue("@organiccarbonpercentavailable", OrganicCarbon_PercentAvailable);
                        com.Parameters.AddWithValue("@gallonsuspertonne", GallonsUSPerTonne);
                        long t = 0;
                        if (Liquid == true)
                        {
                            t = 1;
                        }
                        com.Parameters.AddWithValue("@liquid", t);
                        com.Parameters.AddWithValue("@coldescline1", ColDescLine1);
                        com.Parameters.AddWithValue("@coldescline2", ColDescLine2);
                        com.Parameters.AddWithValue("@defaultunits", DefaultUnits);
                        com.Parameters.AddWithValue("@vrshortname", VRShortName);
                        com.Parameters.AddWithValue("@packaging", Packaging);
                        long x = 0;
                        if (Obsolete == true)
                        {
                            x = 1;
                        }
                        com.Parameters.AddWithValue("@obsolete", x);
                        long y = 0;
                        if (Deleted == true)
                        {
                            y = 1;
                        }
                        com.Parameters.AddWithValue("@deleted", y);
                        com.ExecuteNonQuery();
                    }
                    con.Close();
                }
                // From here the instance counts as stored, so later saves find the row and update
                // it.
                ExistsInDatabase = true;
                if (DBInfo.CREventSource != null)
                {
                    DBInfo.CREventSource.BlendFertilizer_Changed(BlendFertilizerID, BlendID, CREventTypeVerb.Create);
                }
            }
        }
        #endregion Save Methods

        #region Delete Methods

        /// <summary>
        /// Soft-deletes with a new revision and always returns true.
        /// </summary>
        public bool Delete()
        {
            Delete(true);
            return true;
        }

        /// <summary>
        /// Deletes an object from the dabase
        /// </summary>
        public void Delete(bool AddRevision)
        {
            //mark everything as deleted and update revision information
            if (AddRevision)
            {
                // The deleted revision is recorded before the row is flagged.
                NewDeletedRevision();
            }
            //save the blend fertilizer id for usage in change notifications
            Guid OriginalBlendFertilizerID = BlendFertilizerID;

            //save the blend id for usage in change notifications
            Guid tmpBlendID = BlendID;

            // The row stays in the table; only its deleted column changes.
            lock (typeof(DatabaseLocker))
            {
                // Only the deleted flag is written; any unsaved property edits on the instance are
                // discarded by the ClearObject call below.
                string update = $"UPDATE blendfertilizers SET DELETED = 1 WHERE blendfertilizerid=@blendfertilizerid";

                using (SQLiteConnection con = new SQLiteConnection(DBInfo.ConnectionString))
                {
                    using (SQLiteCommand com = new SQLiteCommand(update, con))
                    {
                        con.Open();
                        com.Parameters.AddWithValue("@blendfertilizerid", BlendFertilizerID);

                        com.ExecuteNonQuery();

                        // After this the instance has an empty id, so calling Save on it later
                        // assigns a fresh Guid and inserts a new row instead of restoring the old
                        // one.
                        ClearObject();
                    }
                    con.Close();
                }
            }

            // Set after ClearObject because clearing resets Deleted to false.
            Deleted = true;

            // Uses the ids captured before ClearObject wiped them, so listeners receive the row
            // and blend that were deleted.
            if (DBInfo.CREventSource != null)
            {
                DBInfo.CREventSource.BlendFertilizer_Changed(OriginalBlendFertilizerID, tmpBlendID, CREventTypeVerb.Create);
            }
        }
        #endregion Delete Methods

        #region Prices
        /// <summary>
        /// The manager does the lookup; its results are cast to IProductPrice to fit the
        /// interface's list type.
        /// </summary>
        public List<IProductPrice> IGetPricesForFarm(Guid FarmID)
        {
            return BlendFertilizer_Manager.GetPricesForFarm(this, FarmID).Cast<IProductPrice>().ToList();
        }
        /// <summary>
        /// Same as above, but for default prices keyed by farm instead of a farm id.
        /// </summary>
        public List<IProductPrice> IGetDefaultPrices(IFarm farm)
        {
            return BlendFertilizer_Manager.GetDefaultPrices(this, farm).Cast<IProductPrice>().ToList();
        }

        #endregion
        /// <summary>
        /// Exposes the primary key to shared base-type code; it is Guid.Empty until the first save
        /// and after a delete.
        /// </summary>
        public override Guid RowID()
        {
            return BlendFertilizerID;
        }
    }
}
