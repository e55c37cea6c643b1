/*
 * Carries crop planting yield rows between the local SQLite store and the sync service. Outbound,
 * CropPlantingYield_Sync turns a stored row and its revision into an Obj_CropPlantingYield_V2
 * model, and sends only the ID when either one is marked deleted. Inbound,
 * Obj_CropPlantingYield_Factory passes version 2 revisions to Obj_CropPlantingYield_V2_Factory.
 * That factory either saves the row at once, or queues a CropPlantingYield_FastUpdate and its
 * revision into a list the caller shares. Queued rows are later written by FastInsert2, which can
 * reuse one prepared insert command for many rows, and CompareTo lets that list be ordered by
 * table name.
 */
using System;
using CropRecordsPCL.Helper;
using CropRecordsPCL.Models;
using CropRecordsClientDB_Standard.Database.SQLiteWrapper;
using System.Data.SQLite;
using System.Collections.Generic;
using CropRecordsPCL.Sync;
using CropRecordsPCL;
using Newtonsoft.Json;
using System.Globalization;

namespace CropRecordsClientDB
{
    /// <summary>
    /// Flat holder for one yield row taken from a revision, written straight to SQLite without
    /// reading the existing row first. Every field is assigned from the deserialized model, so the
    /// stored row is replaced as a whole rather than merged.
    /// </summary>
    public class CropPlantingYield_FastUpdate : IBaseRow_FastUpdate
    {
        /// <summary>
        /// Identity used by the fast update list; it is the yield ID itself.
        /// </summary>
        public Guid UniqueRowID => this.CropPlantingYieldID;

        public string TableName { get { return _TableName; } set { _TableName = value; } }

        public Guid CropPlantingYieldID = Guid.Empty;
        public double Yield = 0.0;
        public Guid CropPlantingID = Guid.Empty;
        public Guid CropPlantingVarietyID = Guid.Empty;
        public string Protein = "";
        public string YieldUnit = "";
        public string BushelWeight = "";
        public string BushelWeightUnit = "";
        public string Dockage = "";
        public string PercentGreen = "";
        public string PercentFusarium = "";
        public string TotalQuantity = "";
        public string TotalQuantityUnit = "";

        /// <summary>
        /// Matches the table named in the insert statement. CompareTo and the fast revision both
        /// read this value, so changing it without changing the SQL would group rows under a
        /// different table than the one written.
        /// </summary>
        private string _TableName = "cropplantingyields";

        /// <summary>
        /// Written to the deleted column as 1 or 0 by FastInsert2.
        /// </summary>
        public bool Deleted = false;
        /// <summary>
        /// Writes this row with INSERT OR REPLACE. With ReuseCommand false it builds a fresh
        /// command on the wrapper's Cmd1. With true it only rebinds values on Cmd1, which needs an
        /// earlier call on the same wrapper to have prepared this exact statement, because
        /// parameters are addressed by position.
        /// </summary>
        public void FastInsert2(ICommandWrapper commandWrapper, bool ReuseCommand)
        {
            var cmdWrapper = (CommandWrapperSQLite)commandWrapper;
            SQLiteCommand Command = cmdWrapper.Cmd1;
            if (ReuseCommand == false)
            {

                // The previous command is disposed before Cmd1 is overwritten, so its resources
                // are released rather than dropped.
                if (cmdWrapper.Cmd1 == null)
                {
                    cmdWrapper.Cmd1 = cmdWrapper.Connection.CreateCommand();
                }
                else
                {
                    cmdWrapper.Cmd1.Dispose();
                    cmdWrapper.Cmd1 = cmdWrapper.Connection.CreateCommand();
                }
                Command = cmdWrapper.Cmd1;
                Command.Parameters.Clear();

                // With OR REPLACE, a row that conflicts on a unique key is replaced instead of the
                // insert failing.
                string baseInsertQuery = "INSERT OR REPLACE INTO cropplantingyields" +
                        " (cropplantingyieldid,deleted,cropplantingid,cropplantingvarietyid,yield,protein,yieldunit,bushelweight,bushelweightunit,dockage,percentgreen,percentfusarium,totalquantity,totalquantityunit) VALUES" +
                        " (@cropplantingyieldid,@deleted,@cropplantingid,@cropplantingvarietyid,@yield,@protein,@yieldunit,@bushelweight,@bushelweightunit,@dockage,@percentgreen,@percentfusarium,@totalquantity,@totalquantityunit);";
                Command.CommandText = baseInsertQuery;
                var Param0 = Command.CreateParameter();
                var Param1 = Command.CreateParameter();
                var Param2 = Command.CreateParameter();
                var Param3 = Command.CreateParameter();
                var Param4 = Command.CreateParameter();
                var Param5 = Command.CreateParameter();
                var Param6 = Command.CreateParameter();
                var Param7 = Command.CreateParameter();
                var Param8 = Command.CreateParameter();
                var Param9 = Command.CreateParameter();
                var Param10 = Command.CreateParameter();
                var Param11 = Command.CreateParameter();
                var Param12 = Command.CreateParameter();
                var Param13 = Command.CreateParameter();
                Param0.ParameterName = "@cropplantingyieldid";
                Param1.ParameterName = "@deleted";
                Param2.ParameterName = "@cropplantingid";
                Param3.ParameterName = "@cropplantingvarietyid";
                Param4.ParameterName = "@yield";
                Param5.ParameterName = "@protein";
                Param6.ParameterName = "@yieldunit";
                Param7.ParameterName = "@bushelweight";
                Param8.ParameterName = "@bushelweightunit";
                Param9.ParameterName = "@dockage";
                Param10.ParameterName = "@percentgreen";
                Param11.ParameterName = "@percentfusarium";
                Param12.ParameterName = "@totalquantity";
                Param13.ParameterName = "@totalquantityunit";

                // Parameters are added in the same order as the indexes bound below. The
                // assignments to positions 0 to 13 depend on this order, not on the names.
                Command.Parameters.Add(Param0);
                Command.Parameters.Add(Param1);
                Command.Parameters.Add(Param2);
                Command.Parameters.Add(Param3);
                Command.Parameters.Add(Param4);
                Command.Parameters.Add(Param5);
                Command.Parameters.Add(Param6);
                Command.Parameters.Add(Param7);
                Command.Parameters.Add(Param8);
                Command.Parameters.Add(Param9);
                Command.Parameters.Add(Param10);
                Command.Parameters.Add(Param11);
                Command.Parameters.Add(Param12);
                Command.Parameters.Add(Param13);
            }

            // Values are bound on every call, whether the command was just built or reused, so
            // each row overwrites the previous row's values.
            Command.Parameters[0].Value = CropPlantingYieldID;
            long DeletedAsLong = Deleted == true ? 1 : 0;
            Command.Parameters[1].Value = DeletedAsLong;
            Command.Parameters[2].Value = CropPlantingID;
            Command.Parameters[3].Value = CropPlantingVarietyID;
            Command.Parameters[4].Value = Yield;
            Command.Parameters[5].Value = Protein;
            Command.Parameters[6].Value = YieldUnit;
            Command.Parameters[7].Value = BushelWeight;
            Command.Parameters[8].Value = BushelWeightUnit;
            Command.Parameters[9].Value = Dockage;
            Command.Parameters[10].Value = PercentGreen;
            Command.Parameters[11].Value = PercentFusarium;
            Command.Parameters[12].Value = TotalQuantity;
            Command.Parameters[13].Value = TotalQuantityUnit;

            // Execute the query
            Command.ExecuteNonQuery();
        } 

        /// <summary>
        /// Only TableName is compared, so two rows of the same table return 0. Their relative order
        /// after a sort is therefore not decided by this method.
        /// </summary>
        public int CompareTo(IBaseRow_FastUpdate baserow2)
        {
            // Sort by table then assuming that all tables are the same. Useful for updating data in the DB.
            // Updates to similr tables in bulk result in vastlly faster database updates due to the types of locks the db uses.
            return StringLogicalComparer.Compare(this.TableName, baserow2.TableName);
        }
    }

    [Attribute_SyncObjectName_Revision("cropplantingyields")]
    public class CropPlantingYield_Sync : IObj_Sync
    {
        /// <summary>
        /// Sets the singular and plural names used by the sync base class, and declares version 2,
        /// which is the model ToSyncObject builds.
        /// </summary>
        public CropPlantingYield_Sync()
        {
            base.ObjectName = "cropplantingyield";
            base.ObjectNamePlural = "cropplantingyields";
            LatestVersion = 2;

        }

        /// <summary>
        /// Builds the outgoing model for one revision. It constructs a CropPlantingYield from the
        /// revision's DBInfo and row ID, then assigns the ID from the revision before converting.
        /// </summary>
        protected override object GetSyncObject(Revision revision)
        {
            CropPlantingYield myCropPlanting = new CropPlantingYield(revision.DBInfo, revision.RowID);
            myCropPlanting.CropPlantingYieldID = revision.RowID;
            object obj = ToSyncObject(myCropPlanting, revision);
            return obj;
        }

        /// <summary>
        /// Produces an Obj_CropPlantingYield_V2. A deletion on either the row or the revision sends
        /// only the yield ID, with the model's other fields left at their defaults. Any exception
        /// is swallowed and null is returned, so callers must handle a null result.
        /// </summary>
        public object ToSyncObject(CropPlantingYield cropplantingyield, Revision revision)
        {
            object obj_to_return = null;
            try
            {
                
                // Create This Version of the Model
                Obj_CropPlantingYield_V2 newmodel = new Obj_CropPlantingYield_V2();
                newmodel.CropPlantingYieldID = cropplantingyield.CropPlantingYieldID;
                if ((cropplantingyield.Deleted == false) &&
                    (revision.Deleted == false))
                {
                    // Yield travels as text with at most four decimals, so 12.345678 is sent as
                    // "12.3457" and 40 as "40". The format uses the invariant culture's decimal
                    // separator.
                    newmodel.Yield = cropplantingyield.Yield.ToString("0.####", CultureInfo.InvariantCulture);

                    newmodel.CropPlantingID = cropplantingyield.CropPlantingID;
                    newmodel.Protein = cropplantingyield.Protein;
                    newmodel.CropPlantingVarietyID = cropplantingyield.CropPlantingVarietyID;

                    newmodel.YieldUnit = cropplantingyield.YieldUnit;
                    newmodel.BushelWeight = cropplantingyield.BushelWeight;
                    newmodel.BushelWeightUnit = cropplantingyield.BushelWeightUnit;
                    newmodel.Dockage = cropplantingyield.Dockage;
                    newmodel.PercentGreen = cropplantingyield.PercentGreen;
                    newmodel.PercentFusarium = cropplantingyield.PercentFusarium;
                    newmodel.TotalQuantity = cropplantingyield.TotalQuantity;
                    newmodel.TotalQuantityUnit = cropplantingyield.TotalQuantityUnit;
                    
                }
                obj_to_return = newmodel;
            }
            catch { }
            return obj_to_return;
        }
    }

    /// <summary>
    /// Receiving side for "cropplantingyield" revisions; it only dispatches by ObjectVersion.
    /// </summary>
    [SRDISingleton]
    [Attribute_SyncObjectName_Received("cropplantingyield")]
    internal class Obj_CropPlantingYield_Factory : IObj_Factory
    {
        private readonly Obj_CropPlantingYield_V2_Factory obj_CropPlantingYield_V2_Factory;
        public Obj_CropPlantingYield_Factory(
            Obj_CropPlantingYield_V2_Factory obj_CropPlantingYield_V2_Factory)
        {
            this.obj_CropPlantingYield_V2_Factory = obj_CropPlantingYield_V2_Factory;
        }
        
        /// <summary>
        /// Only version 2 is handled, and it goes through the queued fast path. Any other version
        /// returns null rather than a failed ProcessRevisionResult, so callers must check for null.
        /// </summary>
        public ProcessRevisionResult ProcessRevision(Revision_v1 revision, ClientDeviceUser clientDeviceUser, ref List<IBaseRow_FastUpdate> FastUpdates)
        {
            if (revision.ObjectVersion == 2)
            {
                return obj_CropPlantingYield_V2_Factory.ProcessRevision(revision, clientDeviceUser, ref FastUpdates);
            }
            return null;
        }
    }

    [SRDISingleton]
    internal class Obj_CropPlantingYield_V2_Factory
    {
        /// <summary>
        /// Applies a revision at once. It deserializes the JSON model, constructs a
        /// CropPlantingYield for that ID, overwrites its fields and saves it with a database
        /// revision built from this revision. Failures, including bad JSON, come back as Success
        /// false plus the exception text instead of being thrown.
        /// </summary>
        internal ProcessRevisionResult ProcessRevision(Revision_v1 revision, ClientDeviceUser clientDeviceUser)
        {
            ProcessRevisionResult to_return = new ProcessRevisionResult();
            try
            {
                Obj_CropPlantingYield_V2 obj_from_json = JsonConvert.DeserializeObject<Obj_CropPlantingYield_V2>(revision.ObjectData);
                CropPlantingYield new_cropplantingyield = new CropPlantingYield(revision.DBInfo, obj_from_json.CropPlantingYieldID);
                //Move from String to double
                double double_cropplaningyield = 0.00;
                // An unparsable or null yield leaves Yield as loaded from the database, or its
                // default for a new row, instead of failing the revision. Parsing uses the invariant
                // culture.
                if (Double.TryParse(obj_from_json.Yield, NumberStyles.Float, CultureInfo.InvariantCulture, out double_cropplaningyield))
                {
                    new_cropplantingyield.Yield = double_cropplaningyield;
                }

                new_cropplantingyield.CropPlantingID = obj_from_json.CropPlantingID;
                new_cropplantingyield.CropPlantingYieldID = obj_from_json.CropPlantingYieldID;
                new_cropplantingyield.Protein = obj_from_json.Protein;
                new_cropplantingyield.CropPlantingVarietyID = obj_from_json.CropPlantingVarietyID;
                new_cropplantingyield.YieldUnit = obj_from_json.YieldUnit;
                new_cropplantingyield.BushelWeight = obj_from_json.BushelWeight;
                new_cropplantingyield.BushelWeightUnit = obj_from_json.BushelWeightUnit;
                new_cropplantingyield.Dockage = obj_from_json.Dockage;
                new_cropplantingyield.PercentGreen = obj_from_json.PercentGreen;
                new_cropplantingyield.PercentFusarium = obj_from_json.PercentFusarium;
                new_cropplantingyield.TotalQuantity = obj_from_json.TotalQuantity;
                new_cropplantingyield.TotalQuantityUnit = obj_from_json.TotalQuantityUnit;
                // Deleted is taken from the revision, not from the JSON model. This matches
                // ToSyncObject, which sends no fields for deletions.
                new_cropplantingyield.Deleted = revision.Deleted;
                Revision databaserevision = revision.ToDatabaseRevision(obj_from_json.CropPlantingYieldID, new_cropplantingyield);
                new_cropplantingyield.Save(databaserevision);
                to_return.Success = true;

            }
            catch (Exception ex)
            {
                to_return.Success = false;
                to_return.ErrorMessage = "Obj_CropPlantingYield_V2_Factory.ProcessRevision Failed: " + ex.ToString();
            }
            return to_return;
        }
        /// <summary>
        /// Fast path: builds the row without reading the database and appends it and its revision
        /// to FastUpdates, which the caller writes later. Nothing touches SQLite here. The appends
        /// come after deserialization and conversion, so a revision that fails in those steps
        /// queues nothing.
        /// </summary>
        internal ProcessRevisionResult ProcessRevision(Revision_v1 revision, ClientDeviceUser clientDeviceUser, ref List<IBaseRow_FastUpdate> FastUpdates)
        {
            ProcessRevisionResult to_return = new ProcessRevisionResult();
            try
            {
                Obj_CropPlantingYield_V2 obj_from_json = JsonConvert.DeserializeObject<Obj_CropPlantingYield_V2>(revision.ObjectData);
                // This is a fresh object, so an unparsable Yield stays at 0.0 here, unlike the
                // immediate path above.
                CropPlantingYield_FastUpdate new_cropplantingyield = new CropPlantingYield_FastUpdate();
                new_cropplantingyield.CropPlantingYieldID = obj_from_json.CropPlantingYieldID;

                double double_cropplaningyield = 0.00;
                // NumberStyles.Float allows a sign, an exponent and a decimal point but no
                // thousands separator. So "1.5e2" parses to 150, while "1,500" fails and leaves
                // 0.0.
                if (Double.TryParse(obj_from_json.Yield, NumberStyles.Float, CultureInfo.InvariantCulture, out double_cropplaningyield))
                {
                    new_cropplantingyield.Yield = double_cropplaningyield;
                }
                new_cropplantingyield.CropPlantingID = obj_from_json.CropPlantingID;
                new_cropplantingyield.Protein = obj_from_json.Protein;
                new_cropplantingyield.CropPlantingVarietyID = obj_from_json.CropPlantingVarietyID;
                new_cropplantingyield.YieldUnit = obj_from_json.YieldUnit;
                new_cropplantingyield.BushelWeight = obj_from_json.BushelWeight;
                new_cropplantingyield.BushelWeightUnit = obj_from_json.BushelWeightUnit;
                new_cropplantingyield.Dockage = obj_from_json.Dockage;
                new_cropplantingyield.PercentGreen = obj_from_json.PercentGreen;
                new_cropplantingyield.PercentFusarium = obj_from_json.PercentFusarium;
                new_cropplantingyield.TotalQuantity = obj_from_json.TotalQuantity;
                new_cropplantingyield.TotalQuantityUnit = obj_from_json.TotalQuantityUnit;
                new_cropplantingyield.Deleted = revision.Deleted;
                
                // The fast revision is keyed only by yield ID and table name, so it does not hold
                // the row object.
                Revision_FastUpdate databaserevision = revision.ToDatabaseRevisionFast(obj_from_json.CropPlantingYieldID, new_cropplantingyield.TableName);

                // The row is queued before its revision, in the caller's list passed by ref.
                FastUpdates.Add(new_cropplantingyield);
                FastUpdates.Add(databaserevision);
                to_return.Success = true;

            }
            catch (Exception ex)
            {
                to_return.Success = false;
                to_return.ErrorMessage = "Obj_CropPlantingYield_V2_Factory.ProcessRevision Failed: " + ex.ToString();
            }
            return to_return;
        }
    }
}
