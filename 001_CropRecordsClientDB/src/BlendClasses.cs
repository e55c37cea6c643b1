/*
 * Maps one row of the SQLite blends table onto a Blend object that holds a farm, a description,
 * six fertilizer slots with a fixed-point percentage each, and a few flags. Loading reads the row
 * by ID into private fields. Saving checks whether the row exists and then runs an UPDATE or an
 * INSERT. Deleting only sets the row's deleted column. Each database step opens its own connection
 * inside a lock on the DatabaseLocker type, and writes and deletes report the change through
 * DBInfo.CREventSource when one is set. BlendRepository hands out Blend objects bound to the data
 * context's UserDBInfo.
 */
using CropRecordsClientDB_Standard.Database.SQLiteWrapper;
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SQLite;
using System.Diagnostics;
using System.Linq;
using CropRecordsPCL;
using CropRecordsPCL.Models;

namespace CropRecordsClientDB
{
    /// <summary>
    /// Event data for a blend: the two IDs start as Guid.Empty and the two flags start as false
    /// until a caller sets them.
    /// </summary>
    public class Blend_EventArgs : CR_EventArgs

    {
        public Guid BlendID = Guid.Empty;
        public Guid FarmID = Guid.Empty;
        public bool Liquid;
        public bool Obsolete;

        public Blend_EventArgs()
            : base()
        {
        }
    }

    /// <summary>
    /// Row object for the blends table. The fields below hold the row's values and reach the
    /// database only through UpdateSaved or InsertNew, both reached from Save. Sorting a list of
    /// blends uses CompareTo, which orders them by Description.
    /// </summary>
    public class Blend : BaseRow, IComparable<Blend>, IBlend

    {
        #region "Constructor/Destructor"

        /// <summary>
        /// Gives the base row this blend's key. It stays Guid.Empty until Load keeps an ID,
        /// SaveObject assigns one, or a caller sets BlendID.
        /// </summary>
        public override Guid RowID()
        {
            return _BlendID;
        }

        /// <summary>
        /// Creates an unsaved blend with the field defaults, which include scale 10000 and the
        /// Spring application period; the row is written only when Save runs.
        /// </summary>
        public Blend(DBInfo dbinfo)
        {
            init();
            DBInfo = dbinfo;
        }

        /// <summary>
        /// Loads at once. If BlendID is empty the object is fully cleared; if no row matches, it is
        /// cleared but keeps the requested ID, so a later Save inserts under that ID.
        /// </summary>
        public Blend(DBInfo dbinfo, Guid BlendID)
        {
            init();
            DBInfo = dbinfo;
            Load(BlendID);
        }

        /// <summary>
        /// Sets the table and object names kept by the base row; both constructors call this before
        /// anything else.
        /// </summary>
        private void init()
        {
            TableName = "blends";
            ObjectName = "blend";
        }

        #endregion

        #region "Properties"

        private Guid _BlendID = Guid.Empty;

        public Guid BlendID
        {
            get => _BlendID;
            set => _BlendID = value;
        }

        private Guid _FarmID = Guid.Empty;

        public Guid FarmID
        {
            get => _FarmID;
            set => _FarmID = value;
        }

        /// <summary>
        /// Each read builds a new Farm_Desktop from the current DBInfo and _FarmID, so edits to a
        /// returned farm do not change this blend. The attribute hides the property from debugger
        /// windows, which would otherwise evaluate it. Assigning null clears the farm ID.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public Farm_Desktop Farm
        {
            get => new Farm_Desktop(DBInfo, _FarmID);
            set
            {
                if (value != null)
                    _FarmID = value.FarmID;
                else
                    _FarmID = Guid.Empty;
            }
        }

        /// <summary>
        /// Same behaviour as Farm, but through the IFarm interface; both properties read and write
        /// the one _FarmID field.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public IFarm IFarm
        {
            get => new Farm_Desktop(DBInfo, _FarmID);
            set
            {
                if (value != null)
                    _FarmID = value.FarmID;
                else
                    _FarmID = Guid.Empty;
            }
        }

        private string _Description = "";

        public string Description
        {
            get => _Description;
            set => _Description = value;
        }

        /// <summary>
        /// First of six fertilizer slots. Guid.Empty marks an empty slot, and
        /// BlendGlobalFertilizers skips such slots.
        /// </summary>
        private Guid _FertilizerID1 = Guid.Empty;

        public Guid FertilizerID1
        {
            get => _FertilizerID1;
            set => _FertilizerID1 = value;
        }

        /// <summary>
        /// Builds a new Fertilizer on every read, even for an empty slot. Setting null empties the
        /// slot. Slots 2 to 6 below follow the same rules.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public IFertilizer IFertilizer1
        {
            get => new Fertilizer(DBInfo, _FertilizerID1);
            set
            {
                if (value != null)
                    _FertilizerID1 = value.FertilizerID;
                else
                    _FertilizerID1 = Guid.Empty;
            }
        }

        private Guid _FertilizerID2 = Guid.Empty;

        public Guid FertilizerID2
        {
            get => _FertilizerID2;
            set => _FertilizerID2 = value;
        }

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public IFertilizer IFertilizer2
        {
            get => new Fertilizer(DBInfo, _FertilizerID2);
            set
            {
                if (value != null)
                    _FertilizerID2 = value.FertilizerID;
                else
                    _FertilizerID2 = Guid.Empty;
            }
        }

        private Guid _FertilizerID3 = Guid.Empty;

        public Guid FertilizerID3
        {
            get => _FertilizerID3;
            set => _FertilizerID3 = value;
        }

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public IFertilizer IFertilizer3
        {
            get => new Fertilizer(DBInfo, _FertilizerID3);
            set
            {
                if (value != null)
                    _FertilizerID3 = value.FertilizerID;
                else
                    _FertilizerID3 = Guid.Empty;
            }
        }

        private Guid _FertilizerID4 = Guid.Empty;

        public Guid FertilizerID4
        {
            get => _FertilizerID4;
            set => _FertilizerID4 = value;
        }

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public IFertilizer IFertilizer4
        {
            get => new Fertilizer(DBInfo, _FertilizerID4);
            set
            {
                if (value != null)
                    _FertilizerID4 = value.FertilizerID;
                else
                    _FertilizerID4 = Guid.Empty;
            }
        }

        private Guid _FertilizerID5 = Guid.Empty;

        public Guid FertilizerID5
        {
            get => _FertilizerID5;
            set => _FertilizerID5 = value;
        }

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public IFertilizer IFertilizer5
        {
            get => new Fertilizer(DBInfo, _FertilizerID5);
            set
            {
                if (value != null)
                    _FertilizerID5 = value.FertilizerID;
                else
                    _FertilizerID5 = Guid.Empty;
            }
        }

        private Guid _FertilizerID6 = Guid.Empty;

        public Guid FertilizerID6
        {
            get => _FertilizerID6;
            set => _FertilizerID6 = value;
        }

        /// <summary>
        /// Slot 6 is the last slot; no seventh slot is read, written or listed anywhere in this
        /// class.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public IFertilizer IFertilizer6
        {
            get => new Fertilizer(DBInfo, _FertilizerID6);
            set
            {
                if (value != null)
                    _FertilizerID6 = value.FertilizerID;
                else
                    _FertilizerID6 = Guid.Empty;
            }
        }

        /// <summary>
        /// Raw stored integer for slot 1: the percentage multiplied by FertilizerPctScale. Load
        /// reads this value and both write paths store it as it is.
        /// </summary>
        private int _fertilizerPct1Unscaled = 0;

        public int FertilizerPct1Unscaled
        {
            get => _fertilizerPct1Unscaled;
            set => _fertilizerPct1Unscaled = value;
        }

        /// <summary>
        /// Scaled view of slot 1. At the default scale of 10000, a stored 125000 reads as 12.5, and
        /// setting 12.5 stores 125000. Convert.ToInt32 rounds the product to the nearest integer,
        /// with ties going to the even one, so digits finer than the scale are lost.
        /// </summary>
        public double FertilizerPct1
        {
            get
            {
                if (_FertilizerPctScale != 0)
                {
                    return Convert.ToDouble(_fertilizerPct1Unscaled) / Convert.ToDouble(_FertilizerPctScale);
                }
                else
                {
                    return _fertilizerPct1Unscaled;
                }
            }
            set
            {
                // A zero scale treats the value as already unscaled. Load never leaves the scale
                // at zero, but a caller can set it to zero through FertilizerPctScale.
                if (_FertilizerPctScale == 0)
                    _fertilizerPct1Unscaled = Convert.ToInt32(value);
                else
                    _fertilizerPct1Unscaled =
                        Convert.ToInt32(value * Convert.ToDouble(_FertilizerPctScale));
            }
        }

        private int _fertilizerPct2Unscaled = 0;

        public int FertilizerPct2Unscaled
        {
            get => _fertilizerPct2Unscaled;
            set => _fertilizerPct2Unscaled = value;
        }

        /// <summary>
        /// Uses the same conversion as FertilizerPct1 against the one shared scale. All six slots
        /// therefore have to use a single scale, because it is stored in a single column.
        /// </summary>
        public double FertilizerPct2
        {
            get
            {
                if (_FertilizerPctScale != 0)
                {
                    return Convert.ToDouble(_fertilizerPct2Unscaled) / Convert.ToDouble(_FertilizerPctScale);
                }
                else
                {
                    return _fertilizerPct2Unscaled;
                }
            }
            set
            {
                if (_FertilizerPctScale == 0)
                    _fertilizerPct2Unscaled = Convert.ToInt32(value);
                else
                    _fertilizerPct2Unscaled =
                        Convert.ToInt32(value * Convert.ToDouble(_FertilizerPctScale));
            }
        }

        private int _fertilizerPct3Unscaled = 0;

        public int FertilizerPct3Unscaled
        {
            get => _fertilizerPct3Unscaled;
            set => _fertilizerPct3Unscaled = value;
        }

        public double FertilizerPct3
        {
            get
            {
                if (_FertilizerPctScale != 0)
                {
                    return Convert.ToDouble(_fertilizerPct3Unscaled) / Convert.ToDouble(_FertilizerPctScale);
                }
                else
                {
                    return _fertilizerPct3Unscaled;
                }
            }
            set
            {
                if (_FertilizerPctScale == 0)
                    _fertilizerPct3Unscaled = Convert.ToInt32(value);
                else
                    _fertilizerPct3Unscaled =
                        Convert.ToInt32(value * Convert.ToDouble(_FertilizerPctScale));
            }
        }

        private int _fertilizerPct4Unscaled = 0;

        public int FertilizerPct4Unscaled
        {
            get => _fertilizerPct4Unscaled;
            set => _fertilizerPct4Unscaled = value;
        }

        public double FertilizerPct4
        {
            get
            {
                if (_FertilizerPctScale != 0)
                {
                    return Convert.ToDouble(_fertilizerPct4Unscaled) / Convert.ToDouble(_FertilizerPctScale);
                }
                else
                {
                    return _fertilizerPct4Unscaled;
                }
            }
            set
            {
                if (_FertilizerPctScale == 0)
                    _fertilizerPct4Unscaled = Convert.ToInt32(value);
                else
                    _fertilizerPct4Unscaled =
                        Convert.ToInt32(value * Convert.ToDouble(_FertilizerPctScale));
            }
        }

        private int _fertilizerPct5Unscaled = 0;

        public int FertilizerPct5Unscaled
        {
            get => _fertilizerPct5Unscaled;
            set => _fertilizerPct5Unscaled = value;
        }

        public double FertilizerPct5
        {
            get
            {
                if (_FertilizerPctScale != 0)
                {
                    return Convert.ToDouble(_fertilizerPct5Unscaled) / Convert.ToDouble(_FertilizerPctScale);
                }
                else
                {
                    return _fertilizerPct5Unscaled;
                }
            }
            set
            {
                if (_FertilizerPctScale == 0)
                    _fertilizerPct5Unscaled = Convert.ToInt32(value);
                else
                    _fertilizerPct5Unscaled =
                        Convert.ToInt32(value * Convert.ToDouble(_FertilizerPctScale));
            }
        }

        private int _fertilizerPct6Unscaled = 0;

        public int FertilizerPct6Unscaled
        {
            get => _fertilizerPct6Unscaled;
            set => _fertilizerPct6Unscaled = value;
        }

        public double FertilizerPct6
        {
            get
            {
                if (_FertilizerPctScale != 0)
                {
                    return Convert.ToDouble(_fertilizerPct6Unscaled) / Convert.ToDouble(_FertilizerPctScale);
                }
                else
                {
                    return _fertilizerPct6Unscaled;
                }
            }
            set
            {
                if (_FertilizerPctScale == 0)
                    _fertilizerPct6Unscaled = Convert.ToInt32(value);
                else
                    _fertilizerPct6Unscaled =
                        Convert.ToInt32(value * Convert.ToDouble(_FertilizerPctScale));
            }
        }
        /// <summary>
        /// Shared divisor for all six percentage slots, defaulting to 10000. Setting it does not
        /// rewrite the stored integers; it only changes how they read, so 125000 reads as 12.5 at
        /// scale 10000 but as 1250 at scale 100.
        /// </summary>
        private int _FertilizerPctScale = 10000;
        public int FertilizerPctScale
        {
            get => _FertilizerPctScale;
            set => _FertilizerPctScale = value;
        }
        private string _ColDescLine1 = "";

        public string ColDescLine1
        {
            get => _ColDescLine1;
            set => _ColDescLine1 = value;
        }

        private string _ColDescLine2 = "";

        public string ColDescLine2
        {
            get => _ColDescLine2;
            set => _ColDescLine2 = value;
        }

        private string _DefaultUnits = "";

        public string DefaultUnits
        {
            get => _DefaultUnits;
            set => _DefaultUnits = value;
        }

        /// <summary>
        /// New and cleared blends both start with the Spring application period.
        /// </summary>
        private string _ApplicationPeriod = "Spring";

        public string ApplicationPeriod
        {
            get => _ApplicationPeriod;
            set => _ApplicationPeriod = value;
        }

        private bool _Obsolete = false;

        public bool Obsolete
        {
            get => _Obsolete;
            set => _Obsolete = value;
        }

        private string _VRShortName = "";

        public string VRShortName
        {
            get => _VRShortName;
            set => _VRShortName = value;
        }
        private bool _Liquid = false;

        public bool Liquid
        {
            get => _Liquid;
            set => _Liquid = value;
        }

        #endregion

        #region "Load"

        /// <summary>
        /// Reloads from the database under the current ID. With an empty ID it only clears the
        /// object and returns false.
        /// </summary>
        public bool Reload()
        {
            return Load(_BlendID);
        }

        /// <summary>
        /// Returns true only when a row with this ID was found and copied into the fields. The
        /// direct casts below require each fertilizerid column to hold a Guid, and each percentage
        /// and flag column to hold an integer; any other stored type throws an
        /// InvalidCastException.
        /// </summary>
        public bool Load(Guid BlendIDToLoad)
        {
            bool success = false;

            if (BlendIDToLoad != Guid.Empty)
            {
                string sql;
                sql = "SELECT * FROM blends WHERE blendid=@blendid";
                // Every database step in this class runs under a lock on the DatabaseLocker type.
                // Here the lock is held for the whole read, including the reset when no row is
                // found.
                lock (typeof(DatabaseLocker))
                {
                    // The using blocks dispose the adapter, the command and the connection even if
                    // Fill throws, and the lock is released as the exception leaves the block.
                    using (var cn = new SQLiteConnection(DBInfo.ConnectionString))
                    {
                        cn.Open();
                        using (var cmd = new SQLiteCommand(sql, cn))
                        {
                            cmd.Parameters.AddWithValue("@blendid", BlendIDToLoad);
                            using (var da = new SRSQLiteDataAdapter(cmd, TimingLogger))
                            {
                                var dt = new DataTable();
                                da.Fill(dt);

                                // When no row matches, success stays false, and the object is
                                // reset after the connection closes.
                                if (dt != null && dt.Rows.Count > 0)
                                {
                                    DataRow dr = dt.Rows[0];
                                    _BlendID = BlendIDToLoad;
                                    // The farm ID is parsed from the column's string form, while
                                    // the fertilizer IDs below are unboxed directly to Guid.
                                    _FarmID = new Guid(dr[("farmid")].ToString());
                                    _Description = dr[("description")].ToString();
                                    _FertilizerID1 = (Guid)dr[("fertilizerid1")];
                                    _FertilizerID2 = (Guid)dr[("fertilizerid2")];
                                    _FertilizerID3 = (Guid)dr[("fertilizerid3")];
                                    _FertilizerID4 = (Guid)dr[("fertilizerid4")];
                                    _FertilizerID5 = (Guid)dr[("fertilizerid5")];
                                    _FertilizerID6 = (Guid)dr[("fertilizerid6")];
                                    // SQLite returns integer columns as long, so each value is
                                    // unboxed as long and then narrowed. Convert.ToInt32 throws an
                                    // OverflowException for a value outside the int range.
                                    long fertilizerPct1 = (long)dr["fertilizerpct1"];
                                    _fertilizerPct1Unscaled = Convert.ToInt32(fertilizerPct1);

                                    long fertilizerPct2 = (long)dr["fertilizerpct2"];
                                    _fertilizerPct2Unscaled = Convert.ToInt32(fertilizerPct2);

                                    long fertilizerPct3 = (long)dr["fertilizerpct3"];
                                    _fertilizerPct3Unscaled = Convert.ToInt32(fertilizerPct3);

                                    long fertilizerPct4 = (long)dr["fertilizerpct4"];
                                    _fertilizerPct4Unscaled = Convert.ToInt32(fertilizerPct4);

                                    long fertilizerPct5 = (long)dr["fertilizerpct5"];
                                    _fertilizerPct5Unscaled = Convert.ToInt32(fertilizerPct5);

                                    long fertilizerPct6 = (long)dr["fertilizerpct6"];
                                    _fertilizerPct6Unscaled = Convert.ToInt32(fertilizerPct6);

                                    long fertilizerPctScale = (long)dr["fertilizerpctscale"];
                                    _FertilizerPctScale = Convert.ToInt32(fertilizerPctScale);
                                    // A stored scale of 0 means the percentages are whole numbers.
                                    // They are converted to the default scale, so the object
                                    // always holds a nonzero scale after a load. For example, a
                                    // stored 25 with scale 0 becomes 250000 with scale 10000 and
                                    // still reads as 25.0.
                                    if (_FertilizerPctScale == 0)
                                    {
                                        _fertilizerPct1Unscaled *= 10000;
                                        _fertilizerPct2Unscaled *= 10000;
                                        _fertilizerPct3Unscaled *= 10000;
                                        _fertilizerPct4Unscaled *= 10000;
                                        _fertilizerPct5Unscaled *= 10000;
                                        _fertilizerPct6Unscaled *= 10000;
                                        _FertilizerPctScale = 10000;
                                    }

                                    _ColDescLine1 = dr[("coldescline1")].ToString();
                                    _ColDescLine2 = dr[("coldescline2")].ToString();
                                    _DefaultUnits = dr[("defaultunits")].ToString();
                                    _ApplicationPeriod = dr[("applicationperiod")].ToString();
                                    // Flag columns hold integers, and any nonzero value reads as
                                    // true.
                                    var lDeleted = (long)dr["deleted"];

                                    Deleted = lDeleted != 0;

                                    var lObsolete = (long)dr["obsolete"];
                                    _Obsolete = lObsolete != 0;

                                    _VRShortName = dr[("vrshortname")].ToString();

                                    var lLiquid = (long)dr["liquid"];
                                    _Liquid = lLiquid != 0;

                                    ExistsInDatabase = true;

                                    success = true;
                                }
                            }
                        }

                        cn.Close();
                    }

                    // On a miss, the object is reset but keeps the requested ID, so a later
                    // SaveObject inserts a row under that ID instead of generating a new one.
                    if (!success)
                    {
                        ClearObject();
                        _BlendID = BlendIDToLoad;
                    }
                }
            }
            else
            {
                // An empty ID clears every field without touching the database.
                ClearObject();
            }

            return success;
        }

        /// <summary>
        /// Resets every field, including BlendID and the inherited Deleted flag, to the defaults a
        /// new Blend has. ExistsInDatabase is not touched here.
        /// </summary>
        private void ClearObject()
        {
            _BlendID = Guid.Empty;
            _FarmID = Guid.Empty;
            _Description = "";
            _FertilizerID1 = Guid.Empty;
            _FertilizerID2 = Guid.Empty;
            _FertilizerID3 = Guid.Empty;
            _FertilizerID4 = Guid.Empty;
            _FertilizerID5 = Guid.Empty;
            _FertilizerID6 = Guid.Empty;
            _fertilizerPct1Unscaled = 0;
            _fertilizerPct2Unscaled = 0;
            _fertilizerPct3Unscaled = 0;
            _fertilizerPct4Unscaled = 0;
            _fertilizerPct5Unscaled = 0;
            _fertilizerPct6Unscaled = 0;
            // Cleared blends use the same default scale of 10000 as new blends.
            _FertilizerPctScale = 10000;
            _ColDescLine1 = "";
            _ColDescLine2 = "";
            _DefaultUnits = "";
            _ApplicationPeriod = "Spring";
            Deleted = false;
            _Obsolete = false;
            _VRShortName = "";
            _Liquid = false;
        }

        #endregion

        #region "Save"

        /// <summary>
        /// Saves without calling NewRevision first.
        /// </summary>
        public void Save(Revision revision)
        {
            SaveObject(false);
        }

        /// <summary>
        /// Saves and calls NewRevision before the row is written.
        /// </summary>
        public void Save()
        {
            SaveObject(true);
        }

        /// <summary>
        /// Picks UPDATE or INSERT by checking whether a row with this ID exists. The query has no
        /// deleted filter, so a soft-deleted row is updated, and the update writes the object's
        /// current Deleted value back.
        /// </summary>
        private void SaveObject(bool AddRevision)
        {
            // Generating the ID here lets a newly created blend be saved without the caller
            // choosing an ID.
            if (_BlendID == Guid.Empty)
            {
                _BlendID = Guid.NewGuid();
            }

            bool NeedUpdate = false;
            // The existence check holds the lock only for its own query; UpdateSaved and InsertNew
            // take the lock again for the write.
            lock (typeof(DatabaseLocker))
            {
                string sql;
                sql = "Select blendid From blends" + " WHERE blendid = @blendid";

                using (var cn = new SQLiteConnection(DBInfo.ConnectionString))
                {
                    using (var cmd = new SQLiteCommand(sql, cn))
                    {
                        cn.Open();
                        cmd.Parameters.AddWithValue("@blendid", BlendID);

                        using (var da = new SRSQLiteDataAdapter(cmd, TimingLogger))
                        {
                            var dt = new DataTable();
                            da.Fill(dt);

                            // Any returned row means the blend is already stored, so the row is
                            // updated instead of inserted.
                            if (dt != null && dt.Rows.Count > 0)
                            {
                                NeedUpdate = true;
                            }
                        }
                    }

                    cn.Close();
                }
            }

            if (NeedUpdate)
            {
                UpdateSaved(AddRevision);
            }
            else
            {
                InsertNew(AddRevision);
            }
        }

        /// <summary>
        /// Overwrites every column of the row from the fields. Percentages are written unscaled
        /// next to their scale, and flags are written as 0 or 1. When a revision is requested,
        /// NewRevision runs before the lock is taken.
        /// </summary>
        private void UpdateSaved(bool AddRevision)
        {
            if (AddRevision)
            {
                NewRevision();
            }

            lock (typeof(DatabaseLocker))
            {
                string sql;
                sql =
                    "UPDATE blends SET farmid=@farmid,description=@description,fertilizerid1=@fertilizerid1,fertilizerid2=@fertilizerid2,fertilizerid3=@fertilizerid3,fertilizerid4=@fertilizerid4," +
                    "fertilizerid5=@fertilizerid5,fertilizerid6=@fertilizerid6,fertilizerpct1=@fertilizerpct1,fertilizerpct2=@fertilizerpct2,fertilizerpct3=@fertilizerpct3," +
                    "fertilizerpct4=@fertilizerpct4,fertilizerpct5=@fertilizerpct5,fertilizerpct6=@fertilizerpct6,fertilizerpctscale=@fertilizerpctscale,coldescline1=@coldescline1,coldescline2=@coldescline2,defaultunits=@defaultunits,applicationperiod=@applicationperiod,deleted=@deleted,obsolete=@obsolete,vrshortname=@vrshortname,liquid=@liquid WHERE blendid=@blendid;";

                using (var cn = new SQLiteConnection(DBInfo.ConnectionString))
                {
                    cn.Open();
                    using (var cmd = new SQLiteCommand(sql, cn))
                    {
                        // Parameters are bound by name, so their order here does not need to match
                        // the order in the SQL text.
                        cmd.Parameters.AddWithValue("@farmid", _FarmID);
                        cmd.Parameters.AddWithValue("@description", _Description);
                        cmd.Parameters.AddWithValue("@fertilizerid1", _FertilizerID1);
                        cmd.Parameters.AddWithValue("@fertilizerid2", _FertilizerID2);
                        cmd.Parameters.AddWithValue("@fertilizerid3", _FertilizerID3);
                        cmd.Parameters.AddWithValue("@fertilizerid4", _FertilizerID4);
                        cmd.Parameters.AddWithValue("@fertilizerid5", _FertilizerID5);
                        cmd.Parameters.AddWithValue("@fertilizerid6", _FertilizerID6);
                        cmd.Parameters.AddWithValue("@fertilizerpct1", _fertilizerPct1Unscaled);
                        cmd.Parameters.AddWithValue("@fertilizerpct2", _fertilizerPct2Unscaled);
                        cmd.Parameters.AddWithValue("@fertilizerpct3", _fertilizerPct3Unscaled);
                        cmd.Parameters.AddWithValue("@fertilizerpct4", _fertilizerPct4Unscaled);
                        cmd.Parameters.AddWithValue("@fertilizerpct5", _fertilizerPct5Unscaled);
                        cmd.Parameters.AddWithValue("@fertilizerpct6", _fertilizerPct6Unscaled);
                        cmd.Parameters.AddWithValue("@fertilizerpctscale", _FertilizerPctScale);
                        cmd.Parameters.AddWithValue("@coldescline1", _ColDescLine1);
                        cmd.Parameters.AddWithValue("@coldescline2", _ColDescLine2);
                        cmd.Parameters.AddWithValue("@defaultunits", _DefaultUnits);
                        cmd.Parameters.AddWithValue("@applicationperiod", _ApplicationPeriod);
                        cmd.Parameters.AddWithValue("@blendid", _BlendID);
                        // Booleans are bound as long 0 or 1, the form Load reads back.
                        long lDeleted = Deleted ? 1 : 0;
                        cmd.Parameters.AddWithValue("@deleted", lDeleted);

                        long lObsolete = _Obsolete ? 1 : 0;
                        cmd.Parameters.AddWithValue("@obsolete", lObsolete);

                        cmd.Parameters.AddWithValue("@vrshortname", _VRShortName);

                        long lLiquid = _Liquid ? 1 : 0;
                        cmd.Parameters.AddWithValue("@liquid", lLiquid);

                        cmd.ExecuteNonQuery();
                    }

                    cn.Close();
                }

                ExistsInDatabase = true;

                // The Update notice is raised while the lock is still held, and only when DBInfo
                // has an event source.
                if (DBInfo.CREventSource != null)
                {
                    DBInfo.CREventSource.Blend_Changed(_BlendID, _FarmID, _Liquid, _Obsolete, CREventTypeVerb.Update);
                }
            }
        }

        /// <summary>
        /// Inserts a full row with the same column values UpdateSaved writes, then marks the object
        /// as existing in the database.
        /// </summary>
        private void InsertNew(bool AddRevision)
        {
            if (AddRevision)
            {
                NewRevision();
            }

            lock (typeof(DatabaseLocker))
            {
                string sql;
                sql =
                    "INSERT INTO blends (blendid,deleted,farmid,description,fertilizerid1,fertilizerid2,fertilizerid3,fertilizerid4," +
                    "fertilizerid5,fertilizerid6,fertilizerpct1,fertilizerpct2,fertilizerpct3,fertilizerpct4,fertilizerpct5,fertilizerpct6,fertilizerpctscale,coldescline1,coldescline2,defaultunits,applicationperiod,obsolete,vrshortname,liquid)" +
                    " VALUES (@blendid,@deleted,@farmid,@description,@fertilizerid1,@fertilizerid2,@fertilizerid3,@fertilizerid4," +
                    "@fertilizerid5,@fertilizerid6,@fertilizerpct1,@fertilizerpct2,@fertilizerpct3,@fertilizerpct4,@fertilizerpct5,@fertilizerpct6,@fertilizerpctscale,@coldescline1,@coldescline2,@defaultunits,@applicationperiod,@obsolete,@vrshortname,@liquid);";

                using (var cn = new SQLiteConnection(DBInfo.ConnectionString))
                {
                    cn.Open();
                    using (var cmd = new SQLiteCommand(sql, cn))
                    {
                        cmd.Parameters.AddWithValue("@farmid", _FarmID);
                        cmd.Parameters.AddWithValue("@description", _Description);
                        cmd.Parameters.AddWithValue("@fertilizerid1", _FertilizerID1);
                        cmd.Parameters.AddWithValue("@fertilizerid2", _FertilizerID2);
                        cmd.Parameters.AddWithValue("@fertilizerid3", _FertilizerID3);
                        cmd.Parameters.AddWithValue("@fertilizerid4", _FertilizerID4);
                        cmd.Parameters.AddWithValue("@fertilizerid5", _FertilizerID5);
                        cmd.Parameters.AddWithValue("@fertilizerid6", _FertilizerID6);
                        cmd.Parameters.AddWithValue("@fertilizerpct1", _fertilizerPct1Unscaled);
                        cmd.Parameters.AddWithValue("@fertilizerpct2", _fertilizerPct2Unscaled);
                        cmd.Parameters.AddWithValue("@fertilizerpct3", _fertilizerPct3Unscaled);
                        cmd.Parameters.AddWithValue("@fertilizerpct4", _fertilizerPct4Unscaled);
                        cmd.Parameters.AddWithValue("@fertilizerpct5", _fertilizerPct5Unscaled);
                        cmd.Parameters.AddWithValue("@fertilizerpct6", _fertilizerPct6Unscaled);
                        cmd.Parameters.AddWithValue("@fertilizerpctscale", _FertilizerPctScale);

                        cmd.Parameters.AddWithValue("@coldescline1", _ColDescLine1);
                        cmd.Parameters.AddWithValue("@coldescline2", _ColDescLine2);
                        cmd.Parameters.AddWithValue("@defaultunits", _DefaultUnits);
                        cmd.Parameters.AddWithValue("@applicationperiod", _ApplicationPeriod);
                        cmd.Parameters.AddWithValue("@blendid", _BlendID);
                        long lDeleted = Deleted ? 1 : 0;
                        cmd.Parameters.AddWithValue("@deleted", lDeleted);

                        long lObsolete = _Obsolete ? 1 : 0;
                        cmd.Parameters.AddWithValue("@obsolete", lObsolete);

                        cmd.Parameters.AddWithValue("@vrshortname", _VRShortName);

                        long lLiquid = _Liquid ? 1 : 0;
                        cmd.Parameters.AddWithValue("@liquid", lLiquid);

                        cmd.ExecuteNonQuery();
                    }

                    cn.Close();
                }

                ExistsInDatabase = true;

                if (DBInfo.CREventSource != null)
                {
                    // The Create notice carries the same four values as the Update notice, so
                    // listeners tell the two apart only by the verb.
                    DBInfo.CREventSource.Blend_Changed(_BlendID, _FarmID, _Liquid, _Obsolete, CREventTypeVerb.Create);
                }
            }
        }

        #endregion

        #region "Delete"

        /// <summary>
        /// Deletes the blend and records a deleted revision first.
        /// </summary>
        public void Delete()
        {
            Delete(true);
        }

        /// <summary>
        /// Soft delete: the row stays in the table with deleted set to 1. Afterwards the object is
        /// cleared, with Deleted true and an empty BlendID, so a later Save would assign a new Guid
        /// and insert a separate row.
        /// </summary>
        public void Delete(bool AddRevision)
        {
            if (AddRevision)
            {
                NewDeletedRevision();
            }

            // The identity and flags are copied first because ClearObject wipes the fields before
            // the Destroy notice is raised, and that notice needs the old values.
            Guid blendidSaved = _BlendID;
            Guid farmidSaved = _FarmID;
            bool LiquidSaved = _Liquid;
            bool ObsoleteSaved = _Obsolete;

            lock (typeof(DatabaseLocker))
            {
                string sql;
                sql = "Update blends set deleted = 1 WHERE blendid=@blendid";

                using (var cn = new SQLiteConnection(DBInfo.ConnectionString))
                {
                    using (var cmd = new SQLiteCommand(sql, cn))
                    {
                        cn.Open();
                        cmd.Parameters.AddWithValue("@blendid", _BlendID);
                        cmd.ExecuteNonQuery();
                        ClearObject();
                    }

                    cn.Close();
                }
            }

            ClearObject();
            Deleted = true;

            if (DBInfo.CREventSource != null)
            {
                DBInfo.CREventSource.Blend_Changed(blendidSaved, farmidSaved, LiquidSaved, ObsoleteSaved, CREventTypeVerb.Destroy);
            }
        }

        #endregion

        #region "Ordering"

        /// <summary>
        /// Orders blends by Description using string.CompareTo, which is a culture-sensitive
        /// comparison; List&lt;Blend&gt;.Sort without a comparer relies on this method.
        /// </summary>
        public int CompareTo(Blend other)
        {
            return this.Description.CompareTo(other.Description);
        }

        #endregion

        #region "Global Fertilizer Accessors"

        /// <summary>
        /// Pairs each non-empty slot with its scaled percentage, in slot order 1 to 6. Only entries
        /// whose Fertilizer reports ExistsInDatabase are kept. For example, slots 1 and 3 filled at
        /// 60 and 40, with slot 3's fertilizer missing, yield one entry: 60 with slot 1's
        /// fertilizer. A blend with every slot empty yields an empty list.
        /// </summary>
        public List<BlendGlobalFertilizer> BlendGlobalFertilizers()
        {
            List<BlendGlobalFertilizer> ret = new List<BlendGlobalFertilizer>();

            List<Tuple<Guid, double>> FPs = new List<Tuple<Guid, double>>();

            if (_FertilizerID1 != Guid.Empty)
                FPs.Add(new Tuple<Guid, double>(_FertilizerID1, FertilizerPct1));

            if (_FertilizerID2 != Guid.Empty)
                FPs.Add(new Tuple<Guid, double>(_FertilizerID2, FertilizerPct2));

            if (_FertilizerID3 != Guid.Empty)
                FPs.Add(new Tuple<Guid, double>(_FertilizerID3, FertilizerPct3));

            if (_FertilizerID4 != Guid.Empty)
                FPs.Add(new Tuple<Guid, double>(_FertilizerID4, FertilizerPct4));

            if (_FertilizerID5 != Guid.Empty)
                FPs.Add(new Tuple<Guid, double>(_FertilizerID5, FertilizerPct5));

            if (_FertilizerID6 != Guid.Empty)
                FPs.Add(new Tuple<Guid, double>(_FertilizerID6, FertilizerPct6));

            // Each slot builds its own Fertilizer, so a fertilizer placed in two slots appears
            // twice, with separate percentages.
            foreach (var fp in FPs)
            {
                var f = new Fertilizer(DBInfo, fp.Item1);
                if (f.ExistsInDatabase)
                    ret.Add(new BlendGlobalFertilizer(fp.Item2, f));
            }

            return ret;
        }

        #endregion


        /// <summary>
        /// Counting, pricing and the per-fertilizer list are handed to Blend_Manager, which
        /// receives this blend as its argument.
        /// </summary>
        public int IFertilizerCount()
        {
            return Blend_Manager.FertilizerCount(this);
        }

        public PricePerQuantity IPricePerUnit(int cropYear)
        {
            return Blend_Manager.PricePerUnit(this, cropYear);
        }

        public List<IBlendFertilizer> IBlendFertilizers()
        {
            return Blend_Manager.GetBlendFertilizers(this).Cast<IBlendFertilizer>().ToList();
        }
    }

    /// <summary>
    /// Result item of BlendGlobalFertilizers: a scaled percentage and the Fertilizer it applies to.
    /// </summary>
    public class BlendGlobalFertilizer
    {
        public double Percent { get; set; }

        public Fertilizer Fertilizer { get; set; }

        /// <summary>
        /// The parameterless form starts at zero percent with no fertilizer set.
        /// </summary>
        public BlendGlobalFertilizer()
        {
            Percent = 0;
        }

        public BlendGlobalFertilizer(double percent, Fertilizer fertilizer)
        {
            Percent = percent;
            Fertilizer = fertilizer;
        }
    }

    
    /// <summary>
    /// Creates Blend objects bound to the data context's UserDBInfo; each call returns a new
    /// instance.
    /// </summary>
    [SRDISingletonAsInterfaces]
    public class BlendRepository : IBlendRepository
    {
        private CRDataContext adh;

        public BlendRepository(CRDataContext dataContext)
        {
            adh = dataContext;
        }

        /// <summary>
        /// Loads at once. When no row matches, the result is a cleared Blend that still carries id,
        /// not null.
        /// </summary>
        public IBlend GetByID(Guid id)
        {
            return new Blend(adh.UserDBInfo, id);
        }

        /// <summary>
        /// Returns an unsaved blend with default values; it receives an ID on its first Save.
        /// </summary>
        public IBlend CreateNew()
        {
            return new Blend(adh.UserDBInfo);
        }
    }
}
