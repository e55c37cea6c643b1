/*
 * Writes plant stand observations into the local SQLite table, adds a few helpers on the
 * PlantStandObservation model, and turns observations into version-2 sync objects.
 * PlantStandObservation_FastUpdate is a flat row of public fields. Its FastInsert2 builds one
 * parameterized INSERT OR REPLACE command and keeps it in the wrapper's Cmd1. Later calls that
 * pass ReuseCommand true only rebind the 37 values by position and execute, so the first call on a
 * wrapper must pass false. PlantStandObservation_Sync loads an observation from a revision's row
 * ID and copies its fields into the sync object, but for a deleted revision or row it carries the
 * ID alone.
 */
using System;
using System.Collections.Generic;
using System.Data.SQLite;
using CropRecordsPCL.Models;
using CropRecordsClientDB_Standard.Database.SQLiteWrapper;
using CropRecordsClientDB_Standard.Database;

namespace CropRecordsClientDB
{
    /// <summary>
    /// Holds one observation row as plain fields so it can be written without loading a full model
    /// object. UniqueRowID and TableName identify the row to callers of the interface, and
    /// CompareTo orders rows by table name alone.
    /// </summary>
    public  class PlantStandObservation_FastUpdate : IBaseRow_FastUpdate, IComparable<IBaseRow_FastUpdate>
    {
        public double PlantStandZone1;
        public double PlantStandZone2;
        public double PlantStandZone3;
        public double PlantStandZone4;
        public double PlantStandZone5;
        public double PlantStandAvg;
        /// <summary>
        /// These six doubles go to the filerefrot columns unchanged; nothing in this class reads or
        /// checks them.
        /// </summary>
        public double FileRefRotZone1;
        public double FileRefRotZone2;
        public double FileRefRotZone3;
        public double FileRefRotZone4;
        public double FileRefRotZone5;
        public double FileRefRotField;
        /// <summary>
        /// Both flags are written as 0 or 1 integers rather than as booleans.
        /// </summary>
        public bool Deleted;
        public bool Complete;

        /// <summary>
        /// Every Guid defaults to Guid.Empty and every string to "", so an unset member is written
        /// as that value and never as NULL.
        /// </summary>
        public System.Guid PlantStandObservationID = System.Guid.Empty;
        public System.Guid CropPlantingID = System.Guid.Empty;
        public System.Guid FieldID = System.Guid.Empty;
        public string PlantStandUnit = "";
        public System.Guid FileReferenceIDZone1 = System.Guid.Empty;
        public System.Guid FileReferenceIDZone2 = System.Guid.Empty;
        public System.Guid FileReferenceIDZone3 = System.Guid.Empty;
        public System.Guid FileReferenceIDZone4 = System.Guid.Empty;
        public System.Guid FileReferenceIDZone5 = System.Guid.Empty;
        public string Notes = "";
        public System.Guid FileReferenceIDField = System.Guid.Empty;
        public System.Guid FarmContactID = System.Guid.Empty;
        /// <summary>
        /// The default is taken when the object is constructed, not when it is inserted, so a row
        /// built earlier and written later keeps its construction time in UTC ticks.
        /// </summary>
        public long ObservationDateTicks = System.DateTime.UtcNow.Ticks;
        public System.Guid FieldWorkOrderID = System.Guid.Empty;
        public System.Guid FieldOperationID = System.Guid.Empty;
        public System.Guid GPSLocationID = System.Guid.Empty;
        public string PlantStandCountsZone1 = "";
        public string PlantStandCountsZone2 = "";
        public string PlantStandCountsZone3 = "";
        public string PlantStandCountsZone4 = "";
        public string PlantStandCountsZone5 = "";
        public string RowSpacing = "";
        public string PlantStandCountLength = "";



        /// <summary>
        /// The observation ID serves as the row's identity for the interface.
        /// </summary>
        public System.Guid UniqueRowID
        {
            get
            {
                return PlantStandObservationID;
            }
        }

        /// <summary>
        /// Only CompareTo reads this name. The INSERT text in FastInsert2 names
        /// plantstandobservations directly, so setting a different TableName does not change where
        /// the row is written.
        /// </summary>
        private string _TableName = "plantstandobservations";
        public string TableName
        {
            get { return _TableName; }
            set { _TableName = value; }
        }

        /// <summary>
        /// The wrapper must be a CommandWrapperSQLite, or the cast throws InvalidCastException.
        /// With ReuseCommand false, the command is rebuilt and cached in Cmd1. With ReuseCommand
        /// true, the cached command is used as it is. It must therefore have come from an earlier
        /// call with false on the same wrapper: a null Cmd1 throws, and a command built for another
        /// row type would get these values bound at the wrong positions.
        /// </summary>
        public void FastInsert2(ICommandWrapper commandWrapper, bool ReuseCommand)
        {
            CommandWrapperSQLite Csqlite = (CommandWrapperSQLite)commandWrapper;

            // On the reuse path this cached command is the one that runs; the block below replaces
            // it only when ReuseCommand is false.
            SQLiteCommand command1 = Csqlite.Cmd1;
            if (!ReuseCommand)
            {
                // A fresh command is created on the wrapper's connection either way. Any
                // previously cached command is disposed first, so its text and parameters cannot
                // carry over.
                if (Csqlite.Cmd1 == null)
                {
                    Csqlite.Cmd1 = Csqlite.Connection.CreateCommand();
                }
                else
                {
                    Csqlite.Cmd1.Dispose();
                    Csqlite.Cmd1 = Csqlite.Connection.CreateCommand();
                }

                command1 = Csqlite.Cmd1;
                command1.Parameters.Clear();


                // In SQLite, INSERT OR REPLACE deletes any existing row that conflicts on a unique
                // or primary key and then inserts the new row. The one statement therefore serves
                // both as an insert and as an overwrite of an observation already stored.
                string query = "INSERT OR REPLACE INTO plantstandobservations (plantstandobservationid,deleted,cropplantingid,fieldid,plantstandunit,plantstandzone1,plantstandzone2,plantstandzone3,plantstandzone4,plantstandzone5,plantstandavg,filereferenceidzone1,filereferenceidzone2,filereferenceidzone3,filereferenceidzone4,filereferenceidzone5,notes,filereferenceidfield,farmcontactid,observationdateticks,fieldworkorderid,fieldoperationid,gpslocationid,complete,filerefrotzone1,filerefrotzone2,filerefrotzone3,filerefrotzone4,filerefrotzone5,filerefrotfield,plantstandcountszone1,plantstandcountszone2,plantstandcountszone3,plantstandcountszone4,plantstandcountszone5,rowspacing,plantstandcountlength) VALUES (@plantstandobservationid,@deleted,@cropplantingid,@fieldid,@plantstandunit,@plantstandzone1,@plantstandzone2,@plantstandzone3,@plantstandzone4,@plantstandzone5,@plantstandavg,@filereferenceidzone1,@filereferenceidzone2,@filereferenceidzone3,@filereferenceidzone4,@filereferenceidzone5,@notes,@filereferenceidfield,@farmcontactid,@observationdateticks,@fieldworkorderid,@fieldoperationid,@gpslocationid,@complete,@filerefrotzone1,@filerefrotzone2,@filerefrotzone3,@filerefrotzone4,@filerefrotzone5,@filerefrotfield,@plantstandcountszone1,@plantstandcountszone2,@plantstandcountszone3,@plantstandcountszone4,@plantstandcountszone5,@rowspacing,@plantstandcountlength);";
                command1.CommandText = query;

                // Parameters are created as locals but are reached later only by their position in
                // the collection, so the order in which they are added is what matters.
                SQLiteParameter v0 = command1.CreateParameter();
                SQLiteParameter v1 = command1.CreateParameter();
                SQLiteParameter v2 = command1.CreateParameter();
                SQLiteParameter v3 = command1.CreateParameter();
                SQLiteParameter v4 = command1.CreateParameter();
                SQLiteParameter v5 = command1.CreateParameter();
                SQLiteParameter v6 = command1.CreateParameter();
                SQLiteParameter v7 = command1.CreateParameter();
                SQLiteParameter v8 = command1.CreateParameter();
                SQLiteParameter v9 = command1.CreateParameter();
                SQLiteParameter v10 = command1.CreateParameter();
                SQLiteParameter v11 = command1.CreateParameter();
                SQLiteParameter v12 = command1.CreateParameter();
                SQLiteParameter v13 = command1.CreateParameter();
                SQLiteParameter v14 = command1.CreateParameter();
                SQLiteParameter v15 = command1.CreateParameter();
                SQLiteParameter v16 = command1.CreateParameter();
                SQLiteParameter v17 = command1.CreateParameter();
                SQLiteParameter v18 = command1.CreateParameter();
                SQLiteParameter v19 = command1.CreateParameter();
                SQLiteParameter v20 = command1.CreateParameter();
                SQLiteParameter v21 = command1.CreateParameter();
                SQLiteParameter v22 = command1.CreateParameter();
                SQLiteParameter v23 = command1.CreateParameter();
                SQLiteParameter v24 = command1.CreateParameter();
                SQLiteParameter v25 = command1.CreateParameter();
                SQLiteParameter v26 = command1.CreateParameter();
                SQLiteParameter v27 = command1.CreateParameter();
                SQLiteParameter v28 = command1.CreateParameter();
                SQLiteParameter v29 = command1.CreateParameter();
                SQLiteParameter v30 = command1.CreateParameter();
                SQLiteParameter v31 = command1.CreateParameter();
                SQLiteParameter v32 = command1.CreateParameter();
                SQLiteParameter v33 = command1.CreateParameter();
                SQLiteParameter v34 = command1.CreateParameter();
                SQLiteParameter v35 = command1.CreateParameter();
                SQLiteParameter v36 = command1.CreateParameter();

                // Each name must match a placeholder in the query text exactly, including the @
                // prefix.
                v0.ParameterName = "@plantstandobservationid";
                v1.ParameterName = "@deleted";
                v2.ParameterName = "@cropplantingid";
                v3.ParameterName = "@fieldid";
                v4.ParameterName = "@plantstandunit";
                v5.ParameterName = "@plantstandzone1";
                v6.ParameterName = "@plantstandzone2";
                v7.ParameterName = "@plantstandzone3";
                v8.ParameterName = "@plantstandzone4";
                v9.ParameterName = "@plantstandzone5";
                v10.ParameterName = "@plantstandavg";
                v11.ParameterName = "@filereferenceidzone1";
                v12.ParameterName = "@filereferenceidzone2";
                v13.ParameterName = "@filereferenceidzone3";
                v14.ParameterName = "@filereferenceidzone4";
                v15.ParameterName = "@filereferenceidzone5";
                v16.ParameterName = "@notes";
                v17.ParameterName = "@filereferenceidfield";
                v18.ParameterName = "@farmcontactid";
                v19.ParameterName = "@observationdateticks";
                v20.ParameterName = "@fieldworkorderid";
                v21.ParameterName = "@fieldoperationid";
                v22.ParameterName = "@gpslocationid";
                v23.ParameterName = "@complete";
                v24.ParameterName = "@filerefrotzone1";
                v25.ParameterName = "@filerefrotzone2";
                v26.ParameterName = "@filerefrotzone3";
                v27.ParameterName = "@filerefrotzone4";
                v28.ParameterName = "@filerefrotzone5";
                v29.ParameterName = "@filerefrotfield";
                v30.ParameterName = "@plantstandcountszone1";
                v31.ParameterName = "@plantstandcountszone2";
                v32.ParameterName = "@plantstandcountszone3";
                v33.ParameterName = "@plantstandcountszone4";
                v34.ParameterName = "@plantstandcountszone5";
                v35.ParameterName = "@rowspacing";
                v36.ParameterName = "@plantstandcountlength";


                // The add order fixes the index, so Parameters[n] below is vn. Adding a column
                // needs a new placeholder, name, Add call and index assignment, all kept at the
                // same position.
                command1.Parameters.Add(v0);
                command1.Parameters.Add(v1);
                command1.Parameters.Add(v2);
                command1.Parameters.Add(v3);
                command1.Parameters.Add(v4);
                command1.Parameters.Add(v5);
                command1.Parameters.Add(v6);
                command1.Parameters.Add(v7);
                command1.Parameters.Add(v8);
                command1.Parameters.Add(v9);
                command1.Parameters.Add(v10);
                command1.Parameters.Add(v11);
                command1.Parameters.Add(v12);
                command1.Parameters.Add(v13);
                command1.Parameters.Add(v14);
                command1.Parameters.Add(v15);
                command1.Parameters.Add(v16);
                command1.Parameters.Add(v17);
                command1.Parameters.Add(v18);
                command1.Parameters.Add(v19);
                command1.Parameters.Add(v20);
                command1.Parameters.Add(v21);
                command1.Parameters.Add(v22);
                command1.Parameters.Add(v23);
                command1.Parameters.Add(v24);
                command1.Parameters.Add(v25);
                command1.Parameters.Add(v26);
                command1.Parameters.Add(v27);
                command1.Parameters.Add(v28);
                command1.Parameters.Add(v29);
                command1.Parameters.Add(v30);
                command1.Parameters.Add(v31);
                command1.Parameters.Add(v32);
                command1.Parameters.Add(v33);
                command1.Parameters.Add(v34);
                command1.Parameters.Add(v35);
                command1.Parameters.Add(v36);
            }

            // Values are bound on both paths, which is how a reused command picks up this row's
            // data without being rebuilt.
            command1.Parameters[0].Value = PlantStandObservationID;
            // Converts the flag to 1 or 0 so it is stored as an integer. The same conversion is
            // used for Complete below.
            long Deleted2 = Deleted == true ? 1 : 0;
            command1.Parameters[1].Value = Deleted2;
            command1.Parameters[2].Value = CropPlantingID;
            command1.Parameters[3].Value = FieldID;
            command1.Parameters[4].Value = PlantStandUnit;
            command1.Parameters[5].Value = PlantStandZone1;
            command1.Parameters[6].Value = PlantStandZone2;
            command1.Parameters[7].Value = PlantStandZone3;
            command1.Parameters[8].Value = PlantStandZone4;
            command1.Parameters[9].Value = PlantStandZone5;
            command1.Parameters[10].Value = PlantStandAvg;

            command1.Parameters[11].Value = FileReferenceIDZone1;
            command1.Parameters[12].Value = FileReferenceIDZone2;
            command1.Parameters[13].Value = FileReferenceIDZone3;
            command1.Parameters[14].Value = FileReferenceIDZone4;
            command1.Parameters[15].Value = FileReferenceIDZone5;
            command1.Parameters[16].Value = Notes;
            command1.Parameters[17].Value = FileReferenceIDField;
            command1.Parameters[18].Value = FarmContactID;
            // The date goes in as raw ticks (a long), not as a date string.
            command1.Parameters[19].Value = ObservationDateTicks;
            command1.Parameters[20].Value = FieldWorkOrderID;
            command1.Parameters[21].Value = FieldOperationID;
            command1.Parameters[22].Value = GPSLocationID;

            long Complete2 = Complete == true ? 1 : 0;
            command1.Parameters[23].Value = Complete2;

            command1.Parameters[24].Value = FileRefRotZone1;
            command1.Parameters[25].Value = FileRefRotZone2;
            command1.Parameters[26].Value = FileRefRotZone3;
            command1.Parameters[27].Value = FileRefRotZone4;
            command1.Parameters[28].Value = FileRefRotZone5;
            command1.Parameters[29].Value = FileRefRotField;
            command1.Parameters[30].Value = PlantStandCountsZone1;
            command1.Parameters[31].Value = PlantStandCountsZone2;
            command1.Parameters[32].Value = PlantStandCountsZone3;
            command1.Parameters[33].Value = PlantStandCountsZone4;
            command1.Parameters[34].Value = PlantStandCountsZone5;
            command1.Parameters[35].Value = RowSpacing;
            command1.Parameters[36].Value = PlantStandCountLength;

            // Runs on the wrapper's connection. This method never opens or closes that connection,
            // so the caller must already have it open.
            command1.ExecuteNonQuery();

        }

        /// <summary>
        /// The result depends only on the two table names, never on IDs or field values, so any
        /// ordering built on it groups rows by table. A null argument throws when its TableName is
        /// read.
        /// </summary>
        public int CompareTo(IBaseRow_FastUpdate baserow2)
        {

            return CropRecordsPCL.Helper.StringLogicalComparer.Compare(this.TableName, baserow2.TableName);

        }

    }

    /// <summary>
    /// Carries the field and observation IDs of a changed observation. Either one stays Guid.Empty
    /// unless the sender sets it.
    /// </summary>
    public class PlantStandObservation_EventArgs : CR_EventArgs
    {
        public System.Guid FieldID = System.Guid.Empty;
        public System.Guid PlantStandObservationID = System.Guid.Empty;
    }
    /// <summary>
    /// Extension methods that add notes lookup and image-attachment checks to the
    /// PlantStandObservation model.
    /// </summary>
    public static  class PlantStandObservationManager
    {
        /// <summary>
        /// Fetches the notes tagged as plant stand observation notes for this observation's ID,
        /// from the database named by the observation's own DBInfo.
        /// </summary>
        public static List<Note> Notes(this PlantStandObservation weedObservation)
        {
            return Note_Manager.GetNotes(weedObservation.DBInfo, NoteType.PlantStandObservationNote, weedObservation.PlantStandObservationID);
        }

      
        /// <summary>
        /// True whenever the field-level file reference is not Guid.Empty. It checks only that the
        /// ID is set, not that the referenced file exists.
        /// </summary>
        public static bool FieldImageIsAttached(this PlantStandObservation plantStandObservation)
        {
            bool ret = false;
            if (plantStandObservation.FileReferenceIDField != Guid.Empty)
            {
                ret = true;
            }
            return ret;
        }

        /// <summary>
        /// The zone checks follow the same rule as the field check, each on its own
        /// FileReferenceIDZone member. For example, Zone1ImageIsAttached is false only when
        /// FileReferenceIDZone1 is Guid.Empty.
        /// </summary>
        public static bool Zone1ImageIsAttached(this PlantStandObservation plantStandObservation)
        {
            bool ret = false;
            if (plantStandObservation.FileReferenceIDZone1 != Guid.Empty)
            {
                ret = true;
            }
            return ret;
        }

        public static bool Zone2ImageIsAttached(this PlantStandObservation plantStandObservation)
        {
            bool ret = false;
            if (plantStandObservation.FileReferenceIDZone2 != Guid.Empty)
            {
                ret = true;
            }
            return ret;
        }

        public static bool Zone3ImageIsAttached(this PlantStandObservation plantStandObservation)
        {
            bool ret = false;
            if (plantStandObservation.FileReferenceIDZone3 != Guid.Empty)
            {
                ret = true;
            }
            return ret;
        }

        public static bool Zone4ImageIsAttached(this PlantStandObservation plantStandObservation)
        {
            bool ret = false;
            if (plantStandObservation.FileReferenceIDZone4 != Guid.Empty)
            {
                ret = true;
            }
            return ret;
        }

        public static bool Zone5ImageIsAttached(this PlantStandObservation plantStandObservation)
        {
            bool ret = false;
            if (plantStandObservation.FileReferenceIDZone5 != Guid.Empty)
            {
                ret = true;
            }
            return ret;
        }
    }

    /// <summary>
    /// Registers this sync handler under the plural table name. LatestVersion 2 matches the
    /// Obj_PlantStandObservation_V2 type that ToSyncObject builds.
    /// </summary>
    [Attribute_SyncObjectName_Revision("plantstandobservations")]
    public class PlantStandObservation_Sync : IObj_Sync
    {
        public PlantStandObservation_Sync()
        {
            ObjectName = "plantstandobservation";
            ObjectNamePlural = "plantstandobservations";
            LatestVersion = 2;
        }

        /// <summary>
        /// Builds the model from the revision's database and row ID, then sets the ID from the
        /// revision again. This way the sync object carries revision.RowID whatever the constructor
        /// left in the field.
        /// </summary>
        protected  override object GetSyncObject(Revision revision)
        {
            PlantStandObservation obs = new PlantStandObservation(revision.DBInfo, revision.RowID);
            obs.PlantStandObservationID = revision.RowID;
            return this.ToSyncObject(obs, revision);
        }

        /// <summary>
        /// Returns an Obj_PlantStandObservation_V2 whose ID is always set. The other fields are
        /// copied only when neither the revision nor the loaded row is marked deleted; otherwise
        /// they keep the V2 type's defaults. Any exception while building the object is caught, and
        /// null is returned.
        /// </summary>
        public object ToSyncObject(PlantStandObservation plantstandobservation,  Revision revision)
        {
            object ret = null;
            try
            {
                CropRecordsPCL.Sync.Obj_PlantStandObservation_V2 row = new CropRecordsPCL.Sync.Obj_PlantStandObservation_V2();
                row.PlantStandObservationID = plantstandobservation.PlantStandObservationID;

                if (revision.Deleted == false && plantstandobservation.Deleted == false)
                {
                    row.PlantStandObservationID = plantstandobservation.PlantStandObservationID;
                    row.CropPlantingID = plantstandobservation.CropPlantingID;
                    row.FieldID = plantstandobservation.FieldID;
                    row.PlantStandUnit = plantstandobservation.PlantStandUnit;
                    row.PlantStandZone1 = plantstandobservation.PlantStandZone1;
                    row.PlantStandZone2 = plantstandobservation.PlantStandZone2;
                    row.PlantStandZone3 = plantstandobservation.PlantStandZone3;
                    row.PlantStandZone4 = plantstandobservation.PlantStandZone4;
                    row.PlantStandZone5 = plantstandobservation.PlantStandZone5;
                    row.PlantStandAvg = plantstandobservation.PlantStandAvg;
                    row.FileReferenceIDZone1 = plantstandobservation.FileReferenceIDZone1;
                    row.FileReferenceIDZone2 = plantstandobservation.FileReferenceIDZone2;
                    row.FileReferenceIDZone3 = plantstandobservation.FileReferenceIDZone3;
                    row.FileReferenceIDZone4 = plantstandobservation.FileReferenceIDZone4;
                    row.FileReferenceIDZone5 = plantstandobservation.FileReferenceIDZone5;
                    row.Notes = plantstandobservation.Notes;
                    row.FileReferenceIDField = plantstandobservation.FileReferenceIDField;
                    row.FarmContactID = plantstandobservation.FarmContactID;
                    row.ObservationDateTicks = plantstandobservation.ObservationDateTicks;
                    row.FieldWorkOrderID = plantstandobservation.FieldWorkOrderID;
                    row.FieldOperationID = plantstandobservation.FieldOperationID;
                    row.GPSLocationID = plantstandobservation.GPSLocationID;
                    row.Complete = plantstandobservation.Complete;
                    row.FileRefRotZone1 = plantstandobservation.FileRefRotZone1;
                    row.FileRefRotZone2 = plantstandobservation.FileRefRotZone2;
                    row.FileRefRotZone3 = plantstandobservation.FileRefRotZone3;
                    row.FileRefRotZone4 = plantstandobservation.FileRefRotZone4;
                    row.FileRefRotZone5 = plantstandobservation.FileRefRotZone5;
                    row.FileRefRotField = plantstandobservation.FileRefRotField;
                    row.PlantStandCountsZone1 = plantstandobservation.PlantStandCountsZone1;
                    row.PlantStandCountsZone2 = plantstandobservation.PlantStandCountsZone2;
                    row.PlantStandCountsZone3 = plantstandobservation.PlantStandCountsZone3;
                    row.PlantStandCountsZone4 = plantstandobservation.PlantStandCountsZone4;
                    row.PlantStandCountsZone5 = plantstandobservation.PlantStandCountsZone5;
                    row.RowSpacing = plantstandobservation.RowSpacing;
                    row.PlantStandCountLength = plantstandobservation.PlantStandCountLength;
                }
                ret = row;

            }
            catch { }
            return ret;
        }
    }
}
