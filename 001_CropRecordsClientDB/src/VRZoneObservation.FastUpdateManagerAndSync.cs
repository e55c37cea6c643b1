/*
 * Handles sync traffic for VR zone observations and adds a few read helpers.
 * VRZoneObservation_FastUpdate carries one observation's columns and writes them with INSERT OR
 * REPLACE through a command shared by the caller, reusing its 23 parameters when asked.
 * VRZoneObservation_Sync goes the other way: for an outgoing revision it loads the observation by
 * the revision's row ID and copies its fields into an Obj_VRZoneObservation_V1, leaving all but
 * the ID unset when the row or revision is deleted. VRZoneObservationManager adds extension
 * methods on VRZoneObservation for its notes and for whether each zone or field image reference is
 * set. VRZoneObservation_EventArgs carries a field ID and an observation ID.
 */
using CropRecordsClientDB_Standard.Database.SQLiteWrapper;
using CropRecordsPCL;
using CropRecordsPCL.Helper;
using CropRecordsPCL.Models;
using CropRecordsPCL.Sync;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;

//VRZONEOBS
namespace CropRecordsClientDB
{
    /// <summary>
    /// Field defaults describe an empty observation: all IDs are Guid.Empty, rotations are 0, and
    /// ObservationDateTicks is the current UTC tick count when the object is created.
    /// </summary>
    public class VRZoneObservation_FastUpdate : IBaseRow_FastUpdate
    {
        public Guid VRZoneObservationID = Guid.Empty;
        public Guid CropPlantingID = Guid.Empty;
        public Guid FieldID = Guid.Empty;
        public Guid FileReferenceIDZone1 = Guid.Empty;
        public Guid FileReferenceIDZone2 = Guid.Empty;
        public Guid FileReferenceIDZone3 = Guid.Empty;
        public Guid FileReferenceIDZone4 = Guid.Empty;
        public Guid FileReferenceIDZone5 = Guid.Empty;
        public string Notes = "";
        public Guid FileReferenceIDField = Guid.Empty;
        public double FileRefRotZone1 = 0;
        public double FileRefRotZone2 = 0;
        public double FileRefRotZone3 = 0;
        public double FileRefRotZone4 = 0;
        public double FileRefRotZone5 = 0;
        public double FileRefRotField = 0;
        public Guid FarmContactID = Guid.Empty;
        public long ObservationDateTicks = DateTime.UtcNow.Ticks;
        public Guid FieldWorkOrderID = Guid.Empty;
        public Guid FieldOperationID = Guid.Empty;
        public Guid GPSLocationID = Guid.Empty;
        public bool Deleted;
        public bool Complete;

        /// <summary>
        /// UniqueRowID exposes the observation ID as the row key seen through IBaseRow_FastUpdate;
        /// it is the value written to vrzoneobservationid.
        /// </summary>
        public Guid UniqueRowID { get { return VRZoneObservationID; } }

        /// <summary>
        /// TableName is settable and starts as vrzoneobservations. CompareTo uses whatever value it
        /// holds at the time.
        /// </summary>
        private string _TableName = "vrzoneobservations";
        public string TableName { get { return _TableName; } set { _TableName = value; } }
        /// <summary>
        /// With ReuseCommand false, the previous Cmd1 is disposed and a new one is prepared. With
        /// ReuseCommand true, Cmd1 must already hold this statement and its 23 parameters, because
        /// values are assigned by index.
        /// </summary>
        public void FastInsert2(ICommandWrapper commandWrapper, bool ReuseCommand)
        {
            var commandWrapperSQLite = (CommandWrapperSQLite)commandWrapper;
            var cmd = commandWrapperSQLite.Cmd1;

            if (!ReuseCommand)
            {
                if (commandWrapperSQLite.Cmd1 == null)
                {
                    commandWrapperSQLite.Cmd1 = commandWrapperSQLite.Connection.CreateCommand();
                }
                else
                {
                    // The wrapper holds only one Cmd1 at a time, so the old command is disposed
                    // before it is replaced.
                    commandWrapperSQLite.Cmd1.Dispose();
                    commandWrapperSQLite.Cmd1 = commandWrapperSQLite.Connection.CreateCommand();
                }
                cmd = commandWrapperSQLite.Cmd1;
                cmd.Parameters.Clear();
                // The column list, the VALUES list and the parameter order must stay aligned.
                // Index 1 is deleted and index 16 is complete, which is not field-declaration
                // order, so adding a column means changing all three places together.
                string insertsql = "INSERT OR REPLACE INTO vrzoneobservations (vrzoneobservationid,deleted,cropplantingid,fieldid,filereferenceidzone1,filereferenceidzone2,filereferenceidzone3,filereferenceidzone4,filereferenceidzone5,notes,filereferenceidfield,farmcontactid,observationdateticks,fieldworkorderid,fieldoperationid,gpslocationid,complete,filerefrotzone1,filerefrotzone2,filerefrotzone3,filerefrotzone4,filerefrotzone5,filerefrotfield) VALUES (@vrzoneobservationid,@deleted,@cropplantingid,@fieldid,@filereferenceidzone1,@filereferenceidzone2,@filereferenceidzone3,@filereferenceidzone4,@filereferenceidzone5,@notes,@filereferenceidfield,@farmcontactid,@observationdateticks,@fieldworkorderid,@fieldoperationid,@gpslocationid,@complete,@filerefrotzone1,@filerefrotzone2,@filerefrotzone3,@filerefrotzone4,@filerefrotzone5,@filerefrotfield);";
                cmd.CommandText = insertsql;


                var sqliteParameter = cmd.CreateParameter();
                var sqliteParameter2 = cmd.CreateParameter();
                var sqliteParameter3 = cmd.CreateParameter();
                var sqliteParameter4 = cmd.CreateParameter();
                var sqliteParameter5 = cmd.CreateParameter();
                var sqliteParameter6 = cmd.CreateParameter();
                var sqliteParameter7 = cmd.CreateParameter();
                var sqliteParameter8 = cmd.CreateParameter();
                var sqliteParameter9 = cmd.CreateParameter();
                var sqliteParameter10 = cmd.CreateParameter();
                var sqliteParameter11 = cmd.CreateParameter();
                var sqliteParameter12 = cmd.CreateParameter();
                var sqliteParameter13 = cmd.CreateParameter();
                var sqliteParameter14 = cmd.CreateParameter();
                var sqliteParameter15 = cmd.CreateParameter();
                var sqliteParameter16 = cmd.CreateParameter();
                var sqliteParameter17 = cmd.CreateParameter();
                var sqliteParameter18 = cmd.CreateParameter();
                var sqliteParameter19 = cmd.CreateParameter();
                var sqliteParameter20 = cmd.CreateParameter();
                var sqliteParameter21 = cmd.CreateParameter();
                var sqliteParameter22 = cmd.CreateParameter();
                var sqliteParameter23 = cmd.CreateParameter();
                sqliteParameter.ParameterName = "@vrzoneobservationid";
                sqliteParameter2.ParameterName = "@deleted";
                sqliteParameter3.ParameterName = "@cropplantingid";
                sqliteParameter4.ParameterName = "@fieldid";
                sqliteParameter5.ParameterName = "@filereferenceidzone1";
                sqliteParameter6.ParameterName = "@filereferenceidzone2";
                sqliteParameter7.ParameterName = "@filereferenceidzone3";
                sqliteParameter8.ParameterName = "@filereferenceidzone4";
                sqliteParameter9.ParameterName = "@filereferenceidzone5";
                sqliteParameter10.ParameterName = "@notes";
                sqliteParameter11.ParameterName = "@filereferenceidfield";
                sqliteParameter12.ParameterName = "@farmcontactid";
                sqliteParameter13.ParameterName = "@observationdateticks";
                sqliteParameter14.ParameterName = "@fieldworkorderid";
                sqliteParameter15.ParameterName = "@fieldoperationid";
                sqliteParameter16.ParameterName = "@gpslocationid";
                sqliteParameter17.ParameterName = "@complete";
                sqliteParameter18.ParameterName = "@filerefrotzone1";
                sqliteParameter19.ParameterName = "@filerefrotzone2";
                sqliteParameter20.ParameterName = "@filerefrotzone3";
                sqliteParameter21.ParameterName = "@filerefrotzone4";
                sqliteParameter22.ParameterName = "@filerefrotzone5";
                sqliteParameter23.ParameterName = "@filerefrotfield";
                cmd.Parameters.Add(sqliteParameter);
                cmd.Parameters.Add(sqliteParameter2);
                cmd.Parameters.Add(sqliteParameter3);
                cmd.Parameters.Add(sqliteParameter4);
                cmd.Parameters.Add(sqliteParameter5);
                cmd.Parameters.Add(sqliteParameter6);
                cmd.Parameters.Add(sqliteParameter7);
                cmd.Parameters.Add(sqliteParameter8);
                cmd.Parameters.Add(sqliteParameter9);
                cmd.Parameters.Add(sqliteParameter10);
                cmd.Parameters.Add(sqliteParameter11);
                cmd.Parameters.Add(sqliteParameter12);
                cmd.Parameters.Add(sqliteParameter13);
                cmd.Parameters.Add(sqliteParameter14);
                cmd.Parameters.Add(sqliteParameter15);
                cmd.Parameters.Add(sqliteParameter16);
                cmd.Parameters.Add(sqliteParameter17);
                cmd.Parameters.Add(sqliteParameter18);
                cmd.Parameters.Add(sqliteParameter19);
                cmd.Parameters.Add(sqliteParameter20);
                cmd.Parameters.Add(sqliteParameter21);
                cmd.Parameters.Add(sqliteParameter22);
                cmd.Parameters.Add(sqliteParameter23);
            }
            // Indices follow the order the parameters were added above. Deleted and Complete go in
            // as 1L or 0L so SQLite stores integers, while Guids, Notes and the rotation doubles
            // are bound as they are.
            cmd.Parameters[0].Value = VRZoneObservationID;
            cmd.Parameters[1].Value = Deleted ? 1L : 0L;
            cmd.Parameters[2].Value = CropPlantingID;
            cmd.Parameters[3].Value = FieldID;
            cmd.Parameters[4].Value = FileReferenceIDZone1;
            cmd.Parameters[5].Value = FileReferenceIDZone2;
            cmd.Parameters[6].Value = FileReferenceIDZone3;
            cmd.Parameters[7].Value = FileReferenceIDZone4;
            cmd.Parameters[8].Value = FileReferenceIDZone5;
            cmd.Parameters[9].Value = Notes;
            cmd.Parameters[10].Value = FileReferenceIDField;
            cmd.Parameters[11].Value = FarmContactID;
            cmd.Parameters[12].Value = ObservationDateTicks;
            cmd.Parameters[13].Value = FieldWorkOrderID;
            cmd.Parameters[14].Value = FieldOperationID;
            cmd.Parameters[15].Value = GPSLocationID;
            cmd.Parameters[16].Value = Complete ? 1L : 0L;
            cmd.Parameters[17].Value = FileRefRotZone1;
            cmd.Parameters[18].Value = FileRefRotZone2;
            cmd.Parameters[19].Value = FileRefRotZone3;
            cmd.Parameters[20].Value = FileRefRotZone4;
            cmd.Parameters[21].Value = FileRefRotZone5;
            cmd.Parameters[22].Value = FileRefRotField;
            cmd.ExecuteNonQuery();
        }

        /// <summary>
        /// Orders by table name only, so any two observation rows compare equal and sorting groups
        /// rows by table.
        /// </summary>
        public int CompareTo(IBaseRow_FastUpdate baserow2)
        {
            return StringLogicalComparer.Compare(TableName, baserow2.TableName);
        }
    }
    /// <summary>
    /// Event data identifying an observation and a field; both IDs default to Guid.Empty.
    /// </summary>
    public class VRZoneObservation_EventArgs : CR_EventArgs
    {
        public Guid FieldID = Guid.Empty;

        public Guid VRZoneObservationID = Guid.Empty;
    }
    public static class VRZoneObservationManager
    {
        /// <summary>
        /// Looks up notes stored with NoteType.VRZoneObservationNote under this observation's ID,
        /// using the observation's own DBInfo.
        /// </summary>
        public static List<Note> Notes(this VRZoneObservation weedObservation)
        {
            return Note_Manager.GetNotes(weedObservation.DBInfo, NoteType.VRZoneObservationNote, weedObservation.VRZoneObservationID);
        }

        /// <summary>
        /// Each ImageIsAttached check looks only at whether the matching file reference ID differs
        /// from Guid.Empty. The rotation values play no part, and a non-empty ID counts as attached
        /// whether or not the file it names exists.
        /// </summary>
        public static bool FieldImageIsAttached(this VRZoneObservation vrZoneObservation)
        {
            var reply = false;
            if (vrZoneObservation.FileReferenceIDField!=Guid.Empty)
            {
                reply = true;
            }
            return reply;
        }
        public static bool Zone1ImageIsAttached(this VRZoneObservation vrZoneObservation)
        {
            var reply = false;
            if (vrZoneObservation.FileReferenceIDZone1 != Guid.Empty)
            {
                reply = true;
            }
            return reply;
        }
        public static bool Zone2ImageIsAttached(this VRZoneObservation vrZoneObservation)
        {
            var reply = false;
            if (vrZoneObservation.FileReferenceIDZone2 != Guid.Empty)
            {
                reply = true;
            }
            return reply;
        }
        public static bool Zone3ImageIsAttached(this VRZoneObservation vrZoneObservation)
        {
            var reply = false;
            if (vrZoneObservation.FileReferenceIDZone3 != Guid.Empty)
            {
                reply = true;
            }
            return reply;
        }
        public static bool Zone4ImageIsAttached(this VRZoneObservation vrZoneObservation)
        {
            var reply = false;
            if (vrZoneObservation.FileReferenceIDZone4 != Guid.Empty)
            {
                reply = true;
            }
            return reply;
        }
        public static bool Zone5ImageIsAttached(this VRZoneObservation vrZoneObservation)
        {
            var reply = false;
            if (vrZoneObservation.FileReferenceIDZone5 != Guid.Empty)
            {
                reply = true;
            }
            return reply;
        }
    }
    /// <summary>
    /// The attribute links this converter to revisions for the vrzoneobservations table. The
    /// constructor sets the singular and plural object names and LatestVersion 1.
    /// </summary>
    [Attribute_SyncObjectName_Revision("vrzoneobservations")]
    public class VRZoneObservation_Sync:IObj_Sync
    {
        public VRZoneObservation_Sync() : base()
        {
            ObjectName = "vrzoneobservation";
            ObjectNamePlural = "vrzoneobservations";
            LatestVersion = 1;
        }

        /// <summary>
        /// Builds the outgoing payload for a revision. The observation is constructed from
        /// revision.RowID, then its ID is set from the revision again, so the payload carries that
        /// ID whatever the constructor left in the field.
        /// </summary>
        protected override object GetSyncObject(Revision revision)
        {
            var vrzob = new VRZoneObservation(revision.DBInfo, revision.RowID);
            vrzob.VRZoneObservationID = revision.RowID;

            var obj = ToSyncObject(vrzob, revision);
            return obj;
        }

        /// <summary>
        /// When either the stored observation or the revision is deleted, only VRZoneObservationID
        /// is copied and the other fields keep the sync object's defaults, so a delete travels as
        /// an ID alone. Any exception is swallowed and null is returned instead of a partial
        /// object.
        /// </summary>
        public object ToSyncObject(VRZoneObservation vrzoneobservation, Revision revision)
        {
            object reply = null;
            try
            {
                var syncobj = new Obj_VRZoneObservation_V1();
                syncobj.VRZoneObservationID = vrzoneobservation.VRZoneObservationID;

                if (!vrzoneobservation.Deleted && !revision.Deleted)
                {
                    syncobj.VRZoneObservationID = vrzoneobservation.VRZoneObservationID;
                    syncobj.CropPlantingID = vrzoneobservation.CropPlantingID;
                    syncobj.FieldID = vrzoneobservation.FieldID;
                    syncobj.FileReferenceIDZone1 = vrzoneobservation.FileReferenceIDZone1;
                    syncobj.FileReferenceIDZone2 = vrzoneobservation.FileReferenceIDZone2;
                    syncobj.FileReferenceIDZone3 = vrzoneobservation.FileReferenceIDZone3;
                    syncobj.FileReferenceIDZone4 = vrzoneobservation.FileReferenceIDZone4;
                    syncobj.FileReferenceIDZone5 = vrzoneobservation.FileReferenceIDZone5;
                    syncobj.Notes = vrzoneobservation.Notes;
                    syncobj.FileReferenceIDField = vrzoneobservation.FileReferenceIDField;
                    syncobj.FarmContactID = vrzoneobservation.FarmContactID;
                    syncobj.ObservationDateTicks = vrzoneobservation.ObservationDateTicks;
                    syncobj.FieldWorkOrderID = vrzoneobservation.FieldWorkOrderID;
                    syncobj.FieldOperationID = vrzoneobservation.FieldOperationID;
                    syncobj.GPSLocationID = vrzoneobservation.GPSLocationID;
                    syncobj.Complete = vrzoneobservation.Complete;
                    syncobj.FileRefRotZone1 = vrzoneobservation.FileRefRotZone1;
                    syncobj.FileRefRotZone2 = vrzoneobservation.FileRefRotZone2;
                    syncobj.FileRefRotZone3 = vrzoneobservation.FileRefRotZone3;
                    syncobj.FileRefRotZone4 = vrzoneobservation.FileRefRotZone4;
                    syncobj.FileRefRotZone5 = vrzoneobservation.FileRefRotZone5;
                    syncobj.FileRefRotField = vrzoneobservation.FileRefRotField;
                }
                reply = syncobj;
            }
            catch
            {

            }
            return reply;
        }
    }
}
