/*
 * Holds the values of one map3ds row in public fields and writes them through a command kept on a
 * caller-supplied wrapper, so many rows can share one prepared statement during a bulk write.
 * FastInsert2 either reuses the wrapper's Cmd1 or replaces it with a fresh command carrying
 * InsertSQL, then rebinds every parameter from the fields and runs it. CompareTo orders rows by
 * TableName, so sorting a mixed list of rows groups each table's rows together. The wrapper passed
 * in must be a CommandWrapperSQLite with a usable Connection.
 */
using System;
using System.Data.SQLite;
using CropRecordsPCL.Models;

namespace CropRecordsClientDB
{
    /// <summary>
    /// A map3ds row for the bulk sync writes; INSERT OR REPLACE overwrites a row with the same id.
    /// </summary>
    public class Map3Ds_FastUpdate : IBaseRow_FastUpdate
    {
        /// <summary>
        /// The column list and the @ parameter names must stay in step with the AddWithValue calls
        /// in FastInsert2: there are 39 of each, and a name bound there but missing here, or the
        /// reverse, breaks the statement.
        /// </summary>
        internal const string InsertSQL = "INSERT OR REPLACE INTO map3ds (map3did,fieldid,farmcontactid,filereferenceid1,filereferenceid2,filereferenceid3,filereferenceid4,filereferenceid5,filereferenceid6,cropplantingid,notes,mapcaption1,mapcaption2,mapcaption3,mapcaption4,mapcaption5,mapcaption6,maptype1,maptype2,maptype3,maptype4,maptype5,maptype6,datecreatedticks,complete,direction,legendfilereferenceid1,legendfilereferenceid2,legendfilereferenceid3,legendfilereferenceid4,legendfilereferenceid5,legendfilereferenceid6,legendfilereferenceidb1,legendfilereferenceidb2,legendfilereferenceidb3,legendfilereferenceidb4,legendfilereferenceidb5,legendfilereferenceidb6,deleted) VALUES (@map3did,@fieldid,@farmcontactid,@filereferenceid1,@filereferenceid2,@filereferenceid3,@filereferenceid4,@filereferenceid5,@filereferenceid6,@cropplantingid,@notes,@mapcaption1,@mapcaption2,@mapcaption3,@mapcaption4,@mapcaption5,@mapcaption6,@maptype1,@maptype2,@maptype3,@maptype4,@maptype5,@maptype6,@datecreatedticks,@complete,@direction,@legendfilereferenceid1,@legendfilereferenceid2,@legendfilereferenceid3,@legendfilereferenceid4,@legendfilereferenceid5,@legendfilereferenceid6,@legendfilereferenceidb1,@legendfilereferenceidb2,@legendfilereferenceidb3,@legendfilereferenceidb4,@legendfilereferenceidb5,@legendfilereferenceidb6,@deleted);";

        /// <summary>
        /// Settable and read by CompareTo, so changing it changes where the row sorts among other
        /// tables' rows.
        /// </summary>
        public string TableName { get; set; } = "map3ds";
        /// <summary>
        /// Unlike an id made per instance, this returns the stored key itself, so two objects for
        /// the same map share one UniqueRowID.
        /// </summary>
        public Guid UniqueRowID { get { return Map3DID; } }
        public Guid Map3DID = Guid.Empty;
        public Guid FieldID = Guid.Empty;
        public Guid FarmContactID = Guid.Empty;
        public Guid FileReferenceID1 = Guid.Empty;
        public Guid FileReferenceID2 = Guid.Empty;
        public Guid FileReferenceID3 = Guid.Empty;
        public Guid FileReferenceID4 = Guid.Empty;
        public Guid FileReferenceID5 = Guid.Empty;
        public Guid FileReferenceID6 = Guid.Empty;
        public Guid CropPlantingID = Guid.Empty;
        /// <summary>
        /// The text fields start as "" and are also coalesced to "" when bound, so a null assigned
        /// later is stored as an empty string.
        /// </summary>
        public string Notes = "";
        public string MapCaption1 = "";
        public string MapCaption2 = "";
        public string MapCaption3 = "";
        public string MapCaption4 = "";
        public string MapCaption5 = "";
        public string MapCaption6 = "";
        public string MapType1 = "";
        public string MapType2 = "";
        public string MapType3 = "";
        public string MapType4 = "";
        public string MapType5 = "";
        public string MapType6 = "";
        /// <summary>
        /// Written as the raw long, with no date conversion here.
        /// </summary>
        public long DateCreatedTicks;
        /// <summary>
        /// Stored as 1 or 0 in an INTEGER column; see the binding in FastInsert2.
        /// </summary>
        public bool Complete;
        public int Direction;
        public Guid LegendFileReferenceID1 = Guid.Empty;
        public Guid LegendFileReferenceID2 = Guid.Empty;
        public Guid LegendFileReferenceID3 = Guid.Empty;
        public Guid LegendFileReferenceID4 = Guid.Empty;
        public Guid LegendFileReferenceID5 = Guid.Empty;
        public Guid LegendFileReferenceID6 = Guid.Empty;
        /// <summary>
        /// A second set of six legend references, bound to the legendfilereferenceidb columns.
        /// </summary>
        public Guid LegendFileReferenceIDb1 = Guid.Empty;
        public Guid LegendFileReferenceIDb2 = Guid.Empty;
        public Guid LegendFileReferenceIDb3 = Guid.Empty;
        public Guid LegendFileReferenceIDb4 = Guid.Empty;
        public Guid LegendFileReferenceIDb5 = Guid.Empty;
        public Guid LegendFileReferenceIDb6 = Guid.Empty;
        public bool Deleted;

        /// <summary>
        /// ReuseCommand true requires an earlier call on the same wrapper to have left Cmd1 set
        /// with InsertSQL as its text; this method neither creates a missing command nor resets the
        /// text on reuse.
        /// </summary>
        public void FastInsert2(ICommandWrapper commandWrapper, bool ReuseCommand)
        {
            // Any other ICommandWrapper type makes this cast throw InvalidCastException.
            CommandWrapperSQLite wrapper = (CommandWrapperSQLite)commandWrapper;
            if (!ReuseCommand)
            {
                // The null-conditional call covers the first row, when Cmd1 has not been created
                // yet; otherwise the old command is disposed before it is replaced.
                wrapper.Cmd1?.Dispose();
                wrapper.Cmd1 = wrapper.Connection.CreateCommand();
                wrapper.Cmd1.CommandText = InsertSQL;
            }
            SQLiteCommand cmd = wrapper.Cmd1;
            // AddWithValue appends, so without this Clear a reused command would pile up a second
            // copy of every parameter on each row.
            cmd.Parameters.Clear();
            cmd.Parameters.AddWithValue("@map3did", Map3DID);
            cmd.Parameters.AddWithValue("@fieldid", FieldID);
            cmd.Parameters.AddWithValue("@farmcontactid", FarmContactID);
            cmd.Parameters.AddWithValue("@filereferenceid1", FileReferenceID1);
            cmd.Parameters.AddWithValue("@filereferenceid2", FileReferenceID2);
            cmd.Parameters.AddWithValue("@filereferenceid3", FileReferenceID3);
            cmd.Parameters.AddWithValue("@filereferenceid4", FileReferenceID4);
            cmd.Parameters.AddWithValue("@filereferenceid5", FileReferenceID5);
            cmd.Parameters.AddWithValue("@filereferenceid6", FileReferenceID6);
            cmd.Parameters.AddWithValue("@cropplantingid", CropPlantingID);
            cmd.Parameters.AddWithValue("@notes", Notes ?? "");
            cmd.Parameters.AddWithValue("@mapcaption1", MapCaption1 ?? "");
            cmd.Parameters.AddWithValue("@mapcaption2", MapCaption2 ?? "");
            cmd.Parameters.AddWithValue("@mapcaption3", MapCaption3 ?? "");
            cmd.Parameters.AddWithValue("@mapcaption4", MapCaption4 ?? "");
            cmd.Parameters.AddWithValue("@mapcaption5", MapCaption5 ?? "");
            cmd.Parameters.AddWithValue("@mapcaption6", MapCaption6 ?? "");
            cmd.Parameters.AddWithValue("@maptype1", MapType1 ?? "");
            cmd.Parameters.AddWithValue("@maptype2", MapType2 ?? "");
            cmd.Parameters.AddWithValue("@maptype3", MapType3 ?? "");
            cmd.Parameters.AddWithValue("@maptype4", MapType4 ?? "");
            cmd.Parameters.AddWithValue("@maptype5", MapType5 ?? "");
            cmd.Parameters.AddWithValue("@maptype6", MapType6 ?? "");
            cmd.Parameters.AddWithValue("@datecreatedticks", DateCreatedTicks);
            // Booleans are bound as 1L or 0L to match the INTEGER columns; Deleted is handled the
            // same way below.
            cmd.Parameters.AddWithValue("@complete", Complete ? 1L : 0L);
            cmd.Parameters.AddWithValue("@direction", Direction);
            cmd.Parameters.AddWithValue("@legendfilereferenceid1", LegendFileReferenceID1);
            cmd.Parameters.AddWithValue("@legendfilereferenceid2", LegendFileReferenceID2);
            cmd.Parameters.AddWithValue("@legendfilereferenceid3", LegendFileReferenceID3);
            cmd.Parameters.AddWithValue("@legendfilereferenceid4", LegendFileReferenceID4);
            cmd.Parameters.AddWithValue("@legendfilereferenceid5", LegendFileReferenceID5);
            cmd.Parameters.AddWithValue("@legendfilereferenceid6", LegendFileReferenceID6);
            cmd.Parameters.AddWithValue("@legendfilereferenceidb1", LegendFileReferenceIDb1);
            cmd.Parameters.AddWithValue("@legendfilereferenceidb2", LegendFileReferenceIDb2);
            cmd.Parameters.AddWithValue("@legendfilereferenceidb3", LegendFileReferenceIDb3);
            cmd.Parameters.AddWithValue("@legendfilereferenceidb4", LegendFileReferenceIDb4);
            cmd.Parameters.AddWithValue("@legendfilereferenceidb5", LegendFileReferenceIDb5);
            cmd.Parameters.AddWithValue("@legendfilereferenceidb6", LegendFileReferenceIDb6);
            cmd.Parameters.AddWithValue("@deleted", Deleted ? 1L : 0L);
            // Runs on whatever transaction state the wrapper's connection already has; the
            // affected-row count is discarded.
            cmd.ExecuteNonQuery();
        }

        /// <summary>
        /// Both rows' TableName values go through the logical string comparer, so rows of the same
        /// table sort next to each other.
        /// </summary>
        public int CompareTo(IBaseRow_FastUpdate baserow2)
        {
            return CropRecordsPCL.Helper.StringLogicalComparer.Compare(this.TableName, baserow2.TableName);
        }
    }
}
